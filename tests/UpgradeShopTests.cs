/*
 * Checks the upgrade, challenge and shop screens a returning player reaches from stage select. It
 * covers prices and coin spending, the last upgrade level, the endless hero panel, and purchases
 * through the requests AndroidJavaObject records. It also covers the skill cap, buying a stage,
 * and heroes bought with coins or stars. Open seeds the save, presses Start and clicks one
 * stage-select button. Levels adds up the saved levels so that one assert covers any upgrade.
 * CoinLess is the tip every failed purchase shows.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class UpgradeShopTests
{
	const string UI = "Canvas/UIControl/", Mid = UI + "Update/root/Mid/", Sword = Mid + "SwordUpdate/Update/Grid_";
	const string Shop = UI + "Shop/root/Mid/", Endless = UI + "ChallengeStage/root/", CoinLess = UI + "Tips_OpenStage_2/root";

	// A veteran's launch to stage select, then that screen's button.
	static void Open(string button, Action save = null)
	{
		Game.Begin(() => { Game.Veteran(); save?.Invoke(); });
		Game.Start();
		Game.Wait(1);
		// With a null button, the test stays on stage select.
		if (button != null) Game.Click(UI + "StageSelect/root/" + button);
		Game.Wait(0.5f);
	}

	static int Levels()
	{
		// Six hero levels plus the base: 7 for a fresh save, and 63 with every level at 9.
		return Enumerable.Range(1, 3).Sum(h => GameData.LoadHeroAtkLevel(h) + GameData.LoadHeroHpLevel(h)) + GameData.LoadBaseLevel();
	}

	[Fact]
	public void Upgrade_ShowsValuesAndPrices_SpendsCoins_TipWhenShort()
	{
		Open("Button_Update", () => GameData.SaveCoin(1000));
		string[] labels = { "Atk/Icon_Atk/AtkNumber/Text_AtkNumber", "Atk/Button_AtkUp/UnMax/Text_GoldNumber2",
			"Healthy/Icon_Healthy/HealthyNumber/Text_HealthyNumber", "Healthy/Button_HealthyUp/UnMax/Text_GoldNumber1" };
		// Sword attack and its price, sword health and its price, base health, base price, and
		// coins, in that order.
		Func<string> shown = () => string.Join(" ", labels.Select(l => Game.Text(Sword + l))) + " " + Game.Text(UI + "Update/root/m_BaseHp")
			+ " " + Game.Text(Mid + "Base/Button_BaseUp/Text_Gold") + " " + Game.Text(UI + "Update/root/Top/Text_Gold");
		Assert.Equal("10 500 100 500 1000 600 1000", shown());
		Game.Click(Sword + "Atk/Button_AtkUp");
		// One attack upgrade turns 10 into 13 and its price 500 into 1000, and 1000 coins drop to
		// 500. The next click costs 1000 against 500, so only the tip appears and nothing changes.
		Assert.Equal("13 1000 100 500 1000 600 500", shown());
		Assert.Equal("2", Game.Text(UI + "Update/root/m_CurrentHeroAtkLevel"));
		Assert.False(Game.Shown(CoinLess));
		Game.Click(Sword + "Atk/Button_AtkUp");
		Assert.True(Game.Shown(CoinLess));
		Assert.Equal(500, GameData.LoadCoin());
		Assert.Equal(2, GameData.LoadHeroAtkLevel(1));
	}

	[Theory]
	[InlineData("SwordUpdate/Update/Grid_Atk/Button_AtkUp", 500, 0)]
	[InlineData("SwordUpdate/Update/Grid_Atk/Button_AtkUp", 500, -1)]
	[InlineData("WizadUpdate/Update/Grid_Healthy/Button_HealthyUp", 1000, 0)]
	[InlineData("WizadUpdate/Update/Grid_Healthy/Button_HealthyUp", 1000, -1)]
	[InlineData("Base/Button_BaseUp", 600, 0)]
	[InlineData("Base/Button_BaseUp", 600, -1)]
	public void Upgrade_ExactBalanceBuys_OneCoinShortShowsTipAndSpendsNothing(string button, int price, int off)
	{
		// The wizard is saved as bought so its panel can be upgraded; coins are the price or one
		// less.
		Open("Button_Update", () => { GameData.SaveCoin(price + off); GameData.SaveStageSelectShopHero(3, 1); });
		Game.Click(Mid + button);
		bool ok = off == 0;
		// Exact coins buy the level, leaving 0 coins and levels at 8. One coin short leaves
		// price−1 coins, levels at 7, and the tip.
		Assert.Equal(ok ? 0 : price - 1, GameData.LoadCoin());
		Assert.Equal(ok ? 8 : 7, Levels());
		Assert.Equal(!ok, Game.Shown(CoinLess));
	}

	[Theory]
	[InlineData("SwordUpdate/Update/Grid_Atk/Button_AtkUp", "/UnMax/Text_GoldNumber2", "m_CurrentHeroAtkLevel", 4500)]
	[InlineData("ArcherUpdate/Update/Grid_Healthy/Button_HealthyUp", "/UnMax/Text_GoldNumber1", "m_CurrentHeroHpLevel", 7200)]
	[InlineData("Base/Button_BaseUp", "/Text_Gold", "m_BaseHpLevel", 5400)]
	public void Upgrade_StopsAtTheLastLevel(string button, string price, string level, int cost)
	{
		Open("Button_Update", () =>
		{
			GameData.SaveCoin(100000);
			GameData.SaveBaseLevel(9);
			// Every level is at 9 and all heroes are bought, with coins to spare.
			for (int h = 1; h <= 3; h++) { GameData.SaveHeroAtkLevel(h, 9); GameData.SaveHeroHpLevel(h, 9); GameData.SaveStageSelectShopHero(h, 1); }
		});
		Game.Click(Mid + button);
		// The last step costs 4500 for attack, 7200 for archer health and 5400 for base. Its level
		// text turns Max and the price hides, and a second click spends nothing and shows no tip.
		Assert.Equal(100000 - cost, GameData.LoadCoin());
		Assert.Equal(64, Levels());
		Assert.Equal("Max", Game.Text(UI + "Update/root/" + level));
		Assert.False(Game.Shown(Mid + button + price));
		Game.Click(Mid + button);
		Assert.Equal(100000 - cost, GameData.LoadCoin());
		Assert.Equal(64, Levels());
		Assert.False(Game.Shown(CoinLess));
	}

	[Fact]
	public void Endless_ShowsBests_HeroPanel_LockedHeroTip_StartsEndlessBattle()
	{
		Open("Button_Endless", () => { GameData.SaveEndlessMaxTime("03:05"); GameData.SaveEndlessMaxScore("1200"); GameData.SaveEndlessMaxWave("7"); });
		// The three saved bests are shown as saved.
		Assert.Equal("03:05 1200 7", string.Join(" ", new[] { "Time", "Score", "Wave" }.Select(s => Game.Text(Endless + "m_EndlessMax" + s))));
		Game.Click(Endless + "Button_Start");
		string hero = Endless + "Button_Hero/root/";
		Assert.True(Game.Shown(Endless + "Button_Hero/root"));
		Game.Click(hero + "Depth_4/Grid_HeroIcon/Button_Archer");
		Assert.True(Game.Shown(UI + "Tip_BuyArcherNow/root"));
		Game.Click(UI + "Tip_BuyArcherNow/root/Image_Tips/Image_cancel");
		Game.Click(hero + "Depth_4/Grid_HeroIcon/Button_Sword");
		// Sword at level 1 shows attack 10 and health 100, next to the best time.
		Assert.Equal("10 100 03:05", Game.Text(hero + "m_HeroAtk") + " " + Game.Text(hero + "m_HeroHp") + " " + Game.Text(hero + "m_EndlessMaxTime"));
		// After the hero click, five seconds reach MainScene with the Endless stage type.
		Game.Wait(5);
		Assert.Equal("MainScene", Engine.SceneName);
		Assert.Equal((int)GameMode.Endless, GameData.LoadStageType());
	}

	[Fact]
	public void Shop_PacksAndSkills_GoThroughBilling_CreditedOnlyWhenPaid()
	{
		Open("Button_Shop");
		string[] buys = { "Coin_1", "Coin_2", "BuySkillTime" };
		foreach (string b in buys) Game.Click(Shop + b);
		// Unpaid, each click records one request and credits nothing; the recorded first and
		// fourth fields are compared as given.
		Assert.Equal("002/1 003/10 001/8", string.Join(" ", AndroidJavaObject.Requests.Select(r => r[0] + "/" + r[3])));
		Assert.Equal(0, GameData.LoadCoin());
		Assert.Equal(0, GameData.LoadSuperSkillCount());
		// With Paid set, the same three clicks record three more requests and credit 210000 coins
		// from the two packs and ten skills.
		AndroidJavaObject.Paid = true;
		foreach (string b in buys) Game.Click(Shop + b);
		Assert.Equal(6, AndroidJavaObject.Requests.Count);
		Assert.Equal(210000, GameData.LoadCoin());
		Assert.Equal("210000", Game.Text(UI + "Shop/root/Top/Text_Gold"));
		Assert.Equal(10, GameData.LoadSuperSkillCount());
		Assert.Equal("x10", Game.Text(Shop + "BuySkillTime/Image_gold/Text_usenumber"));
	}

	[Theory]
	[InlineData(89, 99)]
	[InlineData(90, 90)]
	public void Shop_SuperSkillsCapAt99_WithTip(int have, int after)
	{
		Open("Button_Shop", () => GameData.SaveSuperSkillCount(have));
		AndroidJavaObject.Paid = true;
		Game.Click(Shop + "BuySkillTime");
		// 89 + 10 = 99 is allowed; from 90 the ten would pass 99, so the count stays and
		// Tip_99skills shows.
		Assert.Equal(after, GameData.LoadSuperSkillCount());
		Assert.Equal("x" + after, Game.Text(Shop + "BuySkillTime/Image_gold/Text_usenumber"));
		Assert.Equal(have == after, Game.Shown(UI + "Tip_99skills/root"));
	}

	// The tips a locked stage shows at 4999/5000 coins: StageSelectTests.
	[Fact]
	public void Shop_NextStageFor5000Coins()
	{
		// Stage 2 is locked and buyable, with exactly 5000 coins.
		Open(null, () => GameData.SaveCoin(5000));
		Game.Click(UI + "StageSelect/root/Content/Stage2");
		Game.Click(UI + "Tip_UnlockNextLevel/root/Image_Tips/Image_ok");
		// Coins are not taken at the OK; four seconds later they are 0 and stage 2 is unlocked as
		// new.
		Assert.Equal(5000, GameData.LoadCoin());
		Game.Wait(4);
		Assert.Equal(0, GameData.LoadCoin());
		Assert.Equal(2, GameData.LoadGoStage());
		Assert.True(Game.Shown(UI + "StageSelect/root/Content/Stage2/m_NewLevel"));
		Assert.False(Game.Shown(UI + "StageSelect/root/Content/Stage2/m_LockLevel"));
	}

	/// <summary>
	/// The archer needs 50000 coins or 20 starred stages, and the wizard 100000 or 34. Each
	/// 110000000 stage counts three stars, so that is 60 or 102 stars.
	/// </summary>
	[Theory]
	[InlineData(2, 50000, 0, true, 0)]
	[InlineData(2, 49999, 0, false, 49999)]
	[InlineData(2, 0, 20, true, 0)]
	[InlineData(2, 0, 19, false, 0)]
	[InlineData(3, 100000, 0, true, 0)]
	[InlineData(3, 99999, 0, false, 99999)]
	[InlineData(3, 0, 34, true, 0)]
	[InlineData(3, 0, 33, false, 0)]
	public void Shop_HeroForCoinsOrStars(int hero, int coins, int starredStages, bool bought, int left)
	{
		Open("Button_Shop", () =>
		{
			GameData.SaveCoin(coins);
			// Both hero tips are marked as seen, so the star-count tips do not open over the shop.
			GameData.SaveArcherTip(1);
			GameData.SaveWizardTip(1);
			GameData.SaveGoStage(starredStages + 1);
			for (int s = 1; s <= starredStages; s++) GameData.SaveStageStar(s, "110000000");
		});
		string tip = UI + (hero == 2 ? "Tip_BuySecondHero" : "Tip_BuyThirdHero") + "/root";
		Game.Click(Shop + "Hero_" + hero);
		Assert.Equal(bought, Game.Shown(tip));
		// Short on both counts, the coin tip shows instead and nothing changes.
		Assert.Equal(!bought, Game.Shown(CoinLess));
		if (bought) Game.Click(tip + "/Image_Tips/Image_ok");
		Assert.Equal(bought ? 1 : 0, GameData.LoadStageSelectShopHero(hero));
		Assert.Equal(bought ? 1 : 0, GameData.LoadEndlessShopHero(hero));
		Assert.Equal(left, GameData.LoadCoin());
		// Buying sets both ownership flags and makes the hero's panel appear on the upgrade
		// screen.
		Assert.Equal(bought, Game.Find(Mid + (hero == 2 ? "ArcherUpdate" : "WizadUpdate")).activeSelf);
	}
}
