/*
 * Static save and load wrappers over ObscuredPrefs with one string key per setting; nothing is
 * cached, so each call reads or writes storage directly. Most loaders return a fixed default for a
 * missing key. The level and hero loaders also write 1 back when they read 0, and the endless-mode
 * savers store a value only when it beats the stored record. Keys made from a prefix and an int,
 * such as "AtkLevel" + 3 giving "AtkLevel3", keep one entry per hero or stage.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameData : MonoBehaviour
{
	public GameData ()
	{
	}


	public static void SaveStarSumCount (int starNum)
	{
		ObscuredPrefs.SetInt ("StarSumCount", starNum);
	}

	public static int LoadStarSumCount ()
	{
		return ObscuredPrefs.GetInt ("StarSumCount", 0);
	}


	public static void SaveUIName (string Data)
	{
		ObscuredPrefs.SetString ("UIName", Data);
	}

	public static string LoadUIName ()
	{
		return ObscuredPrefs.GetString ("UIName", string.Empty);
	}



	public static void SaveFirst (int Data)
	{
		// First.GoHome saves 1 here, and First.Awake reads it to choose between the intro hero and
		// the normal heroes.
		ObscuredPrefs.SetInt ("First", Data);
	}

	public static int LoadFirst ()
	{
		return ObscuredPrefs.GetInt ("First", 0);
	}

	public static void SaveRestart (int Data)
	{
		ObscuredPrefs.SetInt ("Restart", Data);
	}

	public static int LoadRestart ()
	{
		return ObscuredPrefs.GetInt ("Restart", 0);
	}


	public static void SaveCoin (int Data)
	{
		ObscuredPrefs.SetInt ("Coin", Data);
	}

	public static int LoadCoin ()
	{
		return ObscuredPrefs.GetInt ("Coin", 0);
	}

	public static void SaveScore (int Data)
	{
		ObscuredPrefs.SetInt ("Score", Data);
	}

	public static int LoadScore ()
	{
		return ObscuredPrefs.GetInt ("Score", 0);
	}

	public static void SaveStage (int Data)
	{
		ObscuredPrefs.SetInt ("Stage", Data);
	}

	public static int LoadStage ()
	{
		// Stage and GoStage read as 1, not 0, when the key is missing.
		return ObscuredPrefs.GetInt ("Stage", 1);
	}

	public static void SaveGoStage (int Data)
	{
		ObscuredPrefs.SetInt ("GoStage", Data);
	}

	public static int LoadGoStage ()
	{
		return ObscuredPrefs.GetInt ("GoStage", 1);
	}


	public static void SaveHeroAtkLevel (int key, int Data)
	{
		
		// One key per hero index: key 2 with Data 4 writes "AtkLevel2" = 4.
		ObscuredPrefs.SetInt ("AtkLevel" + key, Data);
	}

	public static int LoadHeroAtkLevel (int key)
	{

		// On fresh storage the first read gives 0, so 1 is saved and the second read returns 1;
		// after that the entry exists.
		if (ObscuredPrefs.GetInt ("AtkLevel" + key, 0) == 0) {
			SaveHeroAtkLevel (key, 1);
		}
		
		return ObscuredPrefs.GetInt ("AtkLevel" + key, 1);
			
	}


	public static void SaveHeroHpLevel (int key, int Data)
	{
		ObscuredPrefs.SetInt ("HpLevel" + key, Data);
	}

	public static int LoadHeroHpLevel (int key)
	{
		// Same write-back as LoadHeroAtkLevel: a stored 0 becomes 1 before the value is read back.
		if (ObscuredPrefs.GetInt ("HpLevel" + key) == 0) {
			SaveHeroHpLevel (key, 1);
		}
		return ObscuredPrefs.GetInt ("HpLevel" + key, 1);
	}


	public static void SaveCurrentHero (int Data)
	{
		ObscuredPrefs.SetInt ("HeroIndex", Data);
	}

	public static int LoadCurrentHero ()
	{
		// A missing hero index is saved as 1, so this never returns 0 from fresh storage;
		// First.Awake compares the result with 1.
		if (ObscuredPrefs.GetInt ("HeroIndex", 0) == 0) {
			SaveCurrentHero (1);
		}

		return ObscuredPrefs.GetInt ("HeroIndex", 1);
	}



	public static void SaveBaseLevel (int Data)
	{
		ObscuredPrefs.SetInt ("BaseLevel", Data);
	}

	public static int LoadBaseLevel ()
	{
		// Same write-back of 1 for a missing or zero base level.
		if (ObscuredPrefs.GetInt ("BaseLevel", 0) == 0) {
			SaveBaseLevel (1);
		}
		return ObscuredPrefs.GetInt ("BaseLevel", 1);
	}

	public static void SaveStageStar (int key, string Data)
	{
		ObscuredPrefs.SetString ("StageStar" + key, Data);
	}

	public static string LoadStageStar (int key)
	{
		return ObscuredPrefs.GetString ("StageStar" + key, "000000000");
	}


	public static void SaveStageType (int Data)
	{
		ObscuredPrefs.SetInt ("StageType", Data);
	}

	public static int LoadStageType ()
	{
		return ObscuredPrefs.GetInt ("StageType", 0);
	}


	public static void SaveEndlessMaxTime (string Data)
	{
		// Both values are "minutes:seconds" text; each is split on ':' and parsed, so text without
		// a colon or with non-digits throws before anything is saved.
		string[] dataTime = Data.Split (':');
		string[] oldTime = LoadEndlessMaxTime ().Split (':');
		int dataMin = int.Parse (dataTime [0]);
		int dataSecond = int.Parse (dataTime [1]);
		int oldMin = int.Parse (oldTime [0]);
		int oldSecond = int.Parse (oldTime [1]);

		// Minutes compare first and seconds only break a tie: with "01:30" stored, "01:45" is
		// saved and "00:59" is not, and an equal time is not rewritten.
		if (dataMin > oldMin || (dataMin == oldMin && dataSecond > oldSecond)) {
			ObscuredPrefs.SetString ("EndlessMaxTime", Data);
		}
	}

	public static string LoadEndlessMaxTime ()
	{
		return ObscuredPrefs.GetString ("EndlessMaxTime", "00:00");
	}


	public static void SaveEndlessMaxScore (string Data)
	{
		// The record is stored as a string but compared as ints; only a strictly larger value
		// replaces it, so "120" over "120" changes nothing, and unparsable text throws.
		if (int.Parse (LoadEndlessMaxScore ()) < int.Parse (Data)) {
			ObscuredPrefs.SetString ("EndlessMaxScore", Data);
		}
	}

	public static string LoadEndlessMaxScore ()
	{
		return ObscuredPrefs.GetString ("EndlessMaxScore", "0");
	}


	public static void SaveEndlessMaxWave (string Data)
	{
		// Same strictly-greater rule as the endless score, applied to the wave count.
		if (int.Parse (LoadEndlessMaxWave ()) < int.Parse (Data)) {
			ObscuredPrefs.SetString ("EndlessMaxWave", Data);
		}
	}

	public static string LoadEndlessMaxWave ()
	{
		return ObscuredPrefs.GetString ("EndlessMaxWave", "0");
	}

	public static void SaveStageSelectShopHero (int key, int Data)
	{
		ObscuredPrefs.SetInt ("StageSelectShopHero" + key, Data);
	}

	public static int LoadStageSelectShopHero (int key)
	{
		// A hero entry that was never saved reads as 0.
		return ObscuredPrefs.GetInt ("StageSelectShopHero" + key, 0);
	}

	public static void SaveEndlessShopHero (int key, int Data)
	{
		ObscuredPrefs.SetInt ("EndlessShopHero" + key, Data);
	}

	public static int LoadEndlessShopHero (int key)
	{
		return ObscuredPrefs.GetInt ("EndlessShopHero" + key, 0);
	}

	public static void SaveSuperSkillCount (int Data)
	{
		ObscuredPrefs.SetInt ("Count", Data);
	}

	public static int LoadSuperSkillCount ()
	{
		return ObscuredPrefs.GetInt ("Count", 0);
	}


	public static void SaveRewardCount (int Data)
	{
		ObscuredPrefs.SetInt ("RewardCount", Data);
	}

	public static int LoadRewardCount ()
	{
		return ObscuredPrefs.GetInt ("RewardCount", 0);
	}



	public static void SaveUnlockAllLevel (int Data)
	{
		ObscuredPrefs.SetInt ("UnlockAllLevel", Data);
	}

	public static int LoadUnlockAllLevel ()
	{
		return ObscuredPrefs.GetInt ("UnlockAllLevel", 0);
	}


	public static void SaveBackEndless (int Data)
	{
		ObscuredPrefs.SetInt ("BackEndless", Data);
	}

	public static int LoadBackEndless ()
	{
		return ObscuredPrefs.GetInt ("BackEndless", 0);
	}

	public static void SaveBackUpdate (int Data)
	{
		ObscuredPrefs.SetInt ("BackUpdate", Data);
	}

	public static int LoadBackUpdate ()
	{
		return ObscuredPrefs.GetInt ("BackUpdate", 0);
	}



	public static void SaveHappyWheelIsFree (int Data)
	{
		ObscuredPrefs.SetInt ("HappyWheelIsFree", Data);
	}

	public static int LoadHappyWheelIsFree ()
	{
		return ObscuredPrefs.GetInt ("HappyWheelIsFree", 0);
	}



	public static void SaveHappyWheelLotteryCount (int Data)
	{
		ObscuredPrefs.SetInt ("HappyWheelLotteryCount", Data);
	}

	public static int LoadHappyWheelLotteryCount ()
	{
		return ObscuredPrefs.GetInt ("HappyWheelLotteryCount", 0);
	}



	public static void SaveHappyWheelFreeDateTime (string Data)
	{
		ObscuredPrefs.SetString ("HappyWheelFreeDateTime", Data);
	}

	public static string LoadHappyWheelFreeDateTime ()
	{
		return ObscuredPrefs.GetString ("HappyWheelFreeDateTime", string.Empty);
	}


	public static void SaveFirstLogin (int Data)
	{
		ObscuredPrefs.SetInt ("FirstLogin", Data);
	}

	public static int LoadFirstLogin ()
	{
		return ObscuredPrefs.GetInt ("FirstLogin", 0);
	}


	public static void SaveUnlockEffect (int Data)
	{
		ObscuredPrefs.SetInt ("UnlockEffect", Data);
	}

	public static int LoadUnlockEffect ()
	{
		return ObscuredPrefs.GetInt ("UnlockEffect", 0);
	}



	public static void SaveWheelRotate (int Data)
	{
		ObscuredPrefs.SetInt ("WheelRotate", Data);
	}

	public static int LoadWheelRotate ()
	{
		return ObscuredPrefs.GetInt ("WheelRotate", 0);
	}





	public static void SaveMac (string Data)
	{
		ObscuredPrefs.SetString ("Mac", Data);
	}

	public static string LoadMac ()
	{
		return ObscuredPrefs.GetString ("Mac", string.Empty);
	}


	public static void SaveResult (int Data)
	{
		ObscuredPrefs.SetInt ("Result", Data);
	}

	public static int LoadResult ()
	{
		return ObscuredPrefs.GetInt ("Result", 0);
	}



	public static void SaveReviveCount (int Data)
	{
		ObscuredPrefs.SetInt ("ReviveCount", Data);
	}

	public static int LoadReviveCount ()
	{
		return ObscuredPrefs.GetInt ("ReviveCount", 0);
	}



	public static void SaveFirstGame (int Data)
	{
		ObscuredPrefs.SetInt ("FirstGame", Data);
	}

	public static int LoadFirstGame ()
	{
		return ObscuredPrefs.GetInt ("FirstGame", 0);
	}


	public static void SaveArcherTip (int Data)
	{
		ObscuredPrefs.SetInt ("ArcherTip", Data);
	}

	public static int LoadArcherTip ()
	{
		return ObscuredPrefs.GetInt ("ArcherTip", 0);
	}


	public static void SaveWizardTip (int Data)
	{
		ObscuredPrefs.SetInt ("WizardTip", Data);
	}

	public static int LoadWizardTip ()
	{
		return ObscuredPrefs.GetInt ("WizardTip", 0);
	}


	public static void SaveHeroOnEnable (int Data)
	{
		ObscuredPrefs.SetInt ("HeroOnEnable", Data);
	}

	public static int LoadHeroOnEnable ()
	{
		return ObscuredPrefs.GetInt ("HeroOnEnable", 0);
	}
}
