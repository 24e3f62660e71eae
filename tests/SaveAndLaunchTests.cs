/*
 * Checks what persists in GameData across Game.Relaunch and what the Menu scene does at launch.
 * This covers the two logos and where focus lands, and the screen Start leads to for a new,
 * second-time or returning player. It also covers the screen a return from battle reopens, the
 * loading screen and the tutorial scene. Each test starts with Game.Begin, optionally seeding
 * saves in its callback, then drives time with Game.Wait or Engine.Frame and input with Click, Key
 * and Send. ObscuredBool is checked on its own, with no game running.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SaveAndLaunchTests
{
	const string UI = "Canvas/UIControl/", Logo = UI + "Login/root/Logo/", Load = "Canvas/UILoding/root/";

	/// <summary>
	/// Name of the object the EventSystem has focused, which is how keyboard and pad navigation is
	/// checked.
	/// </summary>
	static string Selected() { return EventSystem.current.currentSelectedGameObject.name; }

	/// <summary>
	/// Steps frames until done holds or seconds of frame time pass, then asserts it, so a wait that
	/// never ends fails instead of hanging; done is evaluated once more after the loop.
	/// </summary>
	static void Until(Func<bool> done, float seconds = 60)
	{
		for (float t = 0; t < seconds && !done(); t += Engine.FrameTime) Engine.Frame();
		Assert.True(done());
	}

	[Fact]
	public void SaveDataLastsAcrossRuns()
	{
		Game.Begin();
		// A new save starts at stage 1, with an all-zero star string and a 00:00 best time.
		Assert.Equal(1, GameData.LoadStage());
		Assert.Equal("000000000", GameData.LoadStageStar(4));
		Assert.Equal("00:00", GameData.LoadEndlessMaxTime());
		GameData.SaveCoin(1234);
		GameData.SaveStageStar(4, "110000000");
		// The second, lower score is not kept, as the assert after the relaunch shows.
		GameData.SaveEndlessMaxScore("700");
		GameData.SaveEndlessMaxScore("650");
		Game.Relaunch();
		Assert.Equal(1234, GameData.LoadCoin());
		Assert.Equal("110000000", GameData.LoadStageStar(4));
		Assert.Equal("700", GameData.LoadEndlessMaxScore());
	}

	/// <summary>
	/// Times compare as values, not text: 03:05 beats 03:01 and 02:59, and an equal 3:05 does not
	/// replace 03:05. Scores and waves compare as numbers, so 10 beats 9 and 12 beats 3, and an
	/// equal 05 leaves 5 in place.
	/// </summary>
	[Theory]
	[InlineData("time", "02:59", "03:05", "03:05")]
	[InlineData("time", "03:05", "02:59", "03:05")]
	[InlineData("time", "03:05", "3:05", "03:05")]
	[InlineData("time", "03:01", "03:05", "03:05")]
	[InlineData("time", "03:05", "03:01", "03:05")]
	[InlineData("score", "9", "10", "10")]
	[InlineData("score", "10", "9", "10")]
	[InlineData("score", "5", "05", "5")]
	[InlineData("wave", "3", "12", "12")]
	[InlineData("wave", "12", "3", "12")]
	public void EndlessBestsKeepTheBest(string kind, string first, string then, string best)
	{
		Game.Begin();
		// Picks the saver by kind; the cast on the last branch gives the conditional expression
		// its delegate type.
		Action<string> save = kind == "time" ? GameData.SaveEndlessMaxTime : kind == "score" ? GameData.SaveEndlessMaxScore : (Action<string>)GameData.SaveEndlessMaxWave;
		save(first);
		save(then);
		Game.Relaunch();
		Assert.Equal(best, kind == "time" ? GameData.LoadEndlessMaxTime() : kind == "score" ? GameData.LoadEndlessMaxScore() : GameData.LoadEndlessMaxWave());
	}

	[Fact]
	public void LaunchShowsLogosThenFocusesStart()
	{
		Game.Begin();
		// At 0.5 s the first logo is up and focused; by 2.7 s it has given way to the second.
		Game.Wait(0.5f);
		Assert.True(Game.Shown(Logo + "Logo_1"));
		Assert.Equal("Logo_1", Selected());
		Game.Wait(2.2f);
		Assert.False(Game.Shown(Logo + "Logo_1"));
		Assert.True(Game.Shown(Logo + "Logo_2"));
		// Clicking the second logo hides the whole logo group, sets the login Animator's Go flag
		// and moves focus to Start.
		Game.Click(Logo + "Logo_2");
		Assert.False(Game.Find(UI + "Login/root/Logo").activeSelf);
		Assert.True(Game.Shown(UI + "Login/root/Button/Button_Start"));
		Assert.Equal("Button_Start", Selected());
		Assert.True(Game.Find(UI + "Login/root").GetComponent<Animator>().GetBool("Go"));
	}

	// Skipping the first logo after its fade began, or one that waits for the click.
	[Theory]
	[InlineData(true, 1.5f)]
	[InlineData(false, 5f)]
	public void SkippingALogoShowsTheNext(bool delayShow, float wait)
	{
		Game.Begin();
		Game.Find(UI + "Login/root").GetComponent<UILogoControl>().m_IsDelayShow = delayShow;
		Game.Wait(wait);
		// In either mode the click skips Logo_1, and focus follows to Logo_2.
		Game.Click(Logo + "Logo_1");
		Assert.False(Game.Shown(Logo + "Logo_1"));
		Assert.True(Game.Shown(Logo + "Logo_2"));
		Assert.Equal("Logo_2", Selected());
	}

	[Fact]
	public void ObscuredBoolReadsAnEncryptedValueSetOnAFreshOne()
	{
		foreach (bool value in new[] { true, false })
		{
			// A default ObscuredBool given only SetEncrypted must read back the value passed to
			// Encrypt, for both true and false.
			ObscuredBool flag = default(ObscuredBool);
			flag.SetEncrypted(ObscuredBool.Encrypt(value));
			Assert.Equal(value, (bool)flag);
		}
	}

	[Fact]
	public void StartGoesToTutorialThenWheelThenStageSelect()
	{
		Game.Begin();
		// Without the first-play save, Start shows the loading screen and then the tutorial's hero
		// in MainScene.
		Game.Start();
		Assert.True(Game.Shown(Load.TrimEnd('/')));
		Game.Wait(4);
		Assert.Equal("MainScene", Engine.SceneName);
		Assert.True(Game.Shown("First/m_Hero"));

		// With SaveFirst(1), Start opens the wheel instead of stage select and sets the
		// first-login flag to 1, so the third launch goes straight to stage select.
		Game.Relaunch(() => GameData.SaveFirst(1));
		Game.Start();
		Assert.True(Game.Shown(UI + "UI_HappyWheel/root"));
		Assert.False(Game.Shown(UI + "StageSelect/root"));
		Assert.Equal(1, GameData.LoadFirstLogin());

		Game.Relaunch();
		Game.Start();
		Assert.True(Game.Shown(UI + "StageSelect/root"));
		Assert.False(Game.Shown(UI + "UI_HappyWheel/root"));
	}

	[Theory]
	[InlineData(0, 0, "StageSelect")]
	[InlineData(1, 0, "ChallengeStage")]
	[InlineData(0, 1, "Update")]
	public void BackFromBattleOpensTheScreenItLeftFor(int endless, int update, string screen)
	{
		// SaveRestart marks a return from battle, and BackEndless or BackUpdate choose the
		// challenge or upgrade screen over stage select. The logos are skipped, and all three
		// flags read 0 afterwards.
		Game.Begin(() => { Game.Veteran(); GameData.SaveRestart(1); GameData.SaveBackEndless(endless); GameData.SaveBackUpdate(update); });
		Game.Wait(1);
		foreach (string name in new[] { "Login", "StageSelect", "ChallengeStage", "Update" })
			Assert.Equal(name == screen, Game.Shown(UI + name + "/root"));
		Assert.False(Game.Find(UI + "Login/root/Logo").activeSelf);
		Assert.Equal(0, GameData.LoadRestart() + GameData.LoadBackEndless() + GameData.LoadBackUpdate());
	}

	[Fact]
	public void LoadingShowsHeroTipAndBarThenOpensScene()
	{
		// The archer is saved as bought, so picking it in the hero panel starts stage 1 with hero
		// 2 and shows Hero_2 on the loading screen.
		Game.Begin(() => { Game.Veteran(); GameData.SaveStageSelectShopHero(2, 1); });
		Game.Start();
		Game.Wait(1);
		Game.Click(UI + "StageSelect/root/Content/Stage1");
		Game.Click(UI + "StageSelect/root/Button_Hero/root/Depth_4/Grid_HeroIcon/Button_Archer");
		Assert.True(Game.Shown(Load + "Hero_2"));
		Assert.False(Game.Shown(Load + "Hero_1") || Game.Shown(Load + "Hero_3"));
		int tips = 0;
		// Exactly one of the three tips is shown.
		for (int i = 1; i <= 3; i++) if (Game.Shown(Load + "LoadingTips/Tip_" + i)) tips++;
		Assert.Equal(1, tips);
		Slider bar = Game.Find(Load + "Slider").GetComponent<Slider>();
		float early = bar.value;
		Game.Wait(1);
		// One second in, the bar has moved but not filled and Menu is still current; MainScene
		// follows within three more seconds.
		Assert.True(bar.value > early && bar.value < 1);
		Assert.Equal("Menu", Engine.SceneName);
		Game.Wait(3);
		Assert.Equal("MainScene", Engine.SceneName);
		Assert.Equal(2, GameData.LoadCurrentHero());
	}

	[Fact]
	public void TutorialPlaysTapsSkipAndEndsForGood()
	{
		// Starts in scene 1; Until waits on each stage of the tutorial without fixing its timing.
		Game.Begin(null, 1);
		Until(() => Game.Shown("First/m_Boss"));
		Until(() => Game.Shown("First/m_Guide1"));
		Game.Wait(1);
		// While a guide is up the game is paused with timeScale 0; CheckFirstText closes the guide
		// and restores 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Game.Shown("First/m_Guide1"));
		Game.Send("First", "CheckFirstText");
		Assert.False(Game.Shown("First/m_Guide1"));
		Assert.Equal(1f, Time.timeScale);
		foreach (string guide in new[] { "First/m_Guide2", "First/m_Guide3" })
		{
			Until(() => Game.Shown(guide));
			Game.Send("First", "CheckFirstText");
		}
		Until(() => Game.Shown("First/m_FirstText"));
		string text = Game.Text("First/m_FirstText");
		// On m_FirstText, CheckFirstText changes the text instead of closing it.
		Game.Send("First", "CheckFirstText");
		Assert.True(Game.Shown("First/m_FirstText"));
		Assert.NotEqual(text, Game.Text("First/m_FirstText"));
		Until(() => Game.Shown("First/m_FirstLogin"));
		Game.Click("First/m_FirstLogin/Button_Home");
		Game.Wait(4);
		Assert.Equal("Menu", Engine.SceneName);
		// Button_Home leads to Menu and saves First as 1, so a relaunch into scene 1 keeps the
		// hero and boss inactive.
		Assert.Equal(1, GameData.LoadFirst());
		Assert.True(Game.Shown(UI + "StageSelect/root"));

		Game.Relaunch(null, 1);
		Game.Wait(3);
		Assert.False(Game.Find("First/m_Hero").activeSelf);
		Assert.False(Game.Find("First/m_Boss").activeSelf);
	}
}
