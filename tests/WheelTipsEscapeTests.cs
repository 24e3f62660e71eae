/*
 * Checks the lucky wheel, the pop-up tips and Escape handling in the Menu scene. Spin clicks
 * whichever spin button is shown and waits 5.5 s, after which the prize is read from LotteryTips.
 * The tips tests open one tip, close it and check where focus lands. The escape tests walk the
 * screens and tips back to the exit tip, whose OK quits. Prizes lists the eight sector prizes in
 * sector order.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class WheelTipsEscapeTests
{
	const string UI = "Canvas/UIControl/", Stage = UI + "StageSelect/root", Wheel = UI + "UI_HappyWheel/root/";
	const string Free = Wheel + "Buttons/btn_free", Paid = Wheel + "Buttons/btn_pay", Exit = UI + "Tips/root";
	static readonly int[] Prizes = { 1000, 2000, 3000, 5000, 10000, 20000, 50000, 500 };

	static void Open(string button, Action save = null)
	{
		Game.Begin(() => { Game.Veteran(); save?.Invoke(); });
		Game.Start();
		Game.Wait(1.5f);
		if (button != null) Game.Click(Stage + "/" + button);
		Game.Wait(0.5f);
	}

	static void Spin()
	{
		// The free button shows only while a free spin is due; otherwise the paid one is clicked.
		Game.Click(Game.Shown(Free) ? Free : Paid);
		Game.Wait(5.5f);
	}

	/// <summary>
	/// Null when nothing has focus.
	/// </summary>
	static string Selected() { GameObject go = EventSystem.current.currentSelectedGameObject; return go == null ? null : go.name; }

	[Fact]
	public void Wheel_OneFreeSpin_PrizeShown_EscapeBackOnceStopped_NextLaunchPays()
	{
		Open("Button_Wheel");
		Assert.True(Game.Shown(Free));
		Assert.False(Game.Shown(Paid));
		// Escape during the spin leaves the wheel open.
		Game.Click(Free);
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(Wheel + "Top"));
		Game.Wait(5.5f);
		// The coin total equals the prize, so no coins were held before the spin.
		int prize = GameData.LoadCoin();
		Assert.Contains(prize, Prizes);
		Assert.True(Game.Shown(Wheel + "LotteryTips"));
		Assert.Equal(prize.ToString(), Game.Text(Wheel + "LotteryTips/Image_Tips/Text_exit"));
		Assert.Contains(prize.ToString(), Game.Text(Wheel + "HappyNews/m_TextNews"));
		Assert.Equal(prize.ToString(), Game.Text(Wheel + "Top/Text_Gold"));
		Game.Click(Wheel + "LotteryTips/Image_Tips/Image_ok");
		Assert.False(Game.Shown(Wheel + "LotteryTips"));
		// Once the prize tip is closed, Escape returns to stage select.
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(Stage));
		Assert.False(Game.Shown(Wheel + "Top"));
		Game.Relaunch();
		Game.Start();
		Game.Wait(1.5f);
		Game.Click(Stage + "/Button_Wheel");
		// The free spin is used up, so after a relaunch only paying is offered.
		Assert.False(Game.Shown(Free));
		Assert.True(Game.Shown(Paid));
	}

	[Fact]
	public void Wheel_FreeSpinComesBackADayLater_AndOpensAtLogin()
	{
		// A used free spin stamped two days ago is free again: the flag resets to 0, and the wheel
		// opens at login in place of stage select.
		Open(null, () => { GameData.SaveHappyWheelIsFree(1); GameData.SaveHappyWheelFreeDateTime(DateTime.Now.AddDays(-2).ToString()); });
		Assert.True(Game.Shown(Free));
		Assert.Equal(0, GameData.LoadHappyWheelIsFree());
		Assert.False(Game.Shown(Stage));
	}

	[Theory]
	[InlineData(3000)]
	[InlineData(2999)]
	public void Wheel_PaidSpinCosts3000Coins(int coins)
	{
		Open("Button_Wheel", () => { GameData.SaveCoin(coins); GameData.SaveHappyWheelIsFree(1); });
		Spin();
		// 2999 coins show CzTips and change nothing. 3000 coins pay for the spin, leaving exactly
		// the prize, and count one lottery.
		bool ok = coins >= 3000;
		Assert.Equal(!ok, Game.Shown(Wheel + "CzTips"));
		Assert.Equal(ok, Game.Shown(Wheel + "LotteryTips"));
		Assert.Equal(ok ? int.Parse(Game.Text(Wheel + "LotteryTips/Image_Tips/Text_exit")) : coins, GameData.LoadCoin());
		Assert.Equal(ok ? 1 : 0, GameData.LoadHappyWheelLotteryCount());
	}

	// The roll each spin draws is taken from a run that repeats this one (Random seeded by Engine.Reset).
	[Theory]
	[InlineData(0)]
	[InlineData(9)]
	public void Wheel_PrizeFollowsTheTableRowsWeights(int row)
	{
		const int spins = 12;
		// LotteryCount selects the weight row; row + 1 skips the CSV's header line, and Skip(1)
		// skips its first column.
		Action save = () => { GameData.SaveHappyWheelLotteryCount(row); GameData.SaveCoin(3000 * spins); };
		Open("Button_Wheel", save);
		// Each spin draws an integer from 1 to 100 and then a float, so the rolls are replayed in
		// that order; the second Open with the same save reruns from the same seed.
		int[] rolls = Enumerable.Range(0, spins).Select(i => { int r = UnityEngine.Random.Range(1, 101); UnityEngine.Random.Range(0f, 1f); return r; }).ToArray();
		int[] weights = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources/CSVConfigs/Lottery.csv"))[row + 1]
			.Split(',').Skip(1).Select(int.Parse).ToArray();
		Open("Button_Wheel", save);
		foreach (int roll in rolls)
		{
			int sector = 0;
			// The sector is the first whose running weight total reaches the roll. With weights
			// starting 30 and 20, a roll of 45 passes 30 and stops at 50, which is sector 1.
			for (int sum = weights[0]; roll > sum; sum += weights[++sector]) { }
			Spin();
			Assert.Equal(Prizes[sector].ToString(), Game.Text(Wheel + "LotteryTips/Image_Tips/Text_exit"));
			Game.Click(Wheel + "LotteryTips/Image_Tips/Image_ok");
		}
	}

	[Theory]
	[InlineData("Button_Update", 0, "Update/root/Mid/SwordUpdate/Update/Grid_Atk/Button_AtkUp", "Tips_OpenStage_2/root/Image_Tips/Image_ok", "Button_AtkUp")]
	[InlineData("Button_Shop", 0, "Shop/root/Mid/Hero_3", "Tips_OpenStage_2/root/Image_Tips/Image_ok", "Coin_1")]
	[InlineData("Button_Shop", 0, "Shop/root/Mid/AllLevel", "Tip_UnlockAllLevel/root/Image_Tips/Image_ok", "Coin_1")]
	[InlineData("Button_Update", 50000, "Update/root/Mid/Button_BuyArcher", "Tip_BuySecondHero/root/Image_Tips/Image_cancel", "Button_AtkUp")]
	[InlineData(null, 5000, "StageSelect/root/Content/Stage2", "Tip_UnlockNextLevel/root/Image_Tips/Image_cancel", "Button_Update")]
	[InlineData("Button_Endless", 0, "ChallengeStage/root/Button_Start|ChallengeStage/root/Button_Hero/root/Depth_4/Grid_HeroIcon/Button_Wizard",
		"Tip_BuyWizardNow/root/Image_Tips/Image_cancel", "Button_Wizard")]
	[InlineData(null, 0, "StageSelect/root/Content/Stage1|StageSelect/root/Button_Hero/root/Depth_4/Grid_HeroIcon/Button_Archer",
		"Tip_BuyArcherNow/root/Image_Tips/Image_cancel", "Button_Archer")]
	public void Tips_ShowAndHide_CursorGoesBackToTheScreensControl(string screen, int coins, string show, string hide, string cursor)
	{
		Open(screen, () => GameData.SaveCoin(coins));
		// show may hold several clicks separated by |; the tip's root is hide up to /Image_Tips.
		foreach (string click in show.Split('|')) Game.Click(UI + click);
		string tip = UI + hide.Substring(0, hide.IndexOf("/Image_Tips"));
		Assert.True(Game.Shown(tip));
		Game.Click(UI + hide);
		Game.Wait(0.2f);
		Assert.False(Game.Shown(tip));
		// After closing, focus returns to the named control of the screen beneath, and that
		// control is active.
		Assert.Equal(cursor, Selected());
		Assert.True(EventSystem.current.currentSelectedGameObject.activeInHierarchy);
	}

	[Fact]
	public void Tips_FirstGift_30000CoinsAnd10Skills()
	{
		// A return from battle with the gift unclaimed shows Tip_FirstShow over stage select.
		Game.Begin(() => { Game.Veteran(); GameData.SaveRestart(1); });
		Game.Wait(1);
		Assert.True(Game.Shown(Stage));
		Assert.True(Game.Shown(UI + "Tip_FirstShow/root"));
		Game.Click(UI + "Tip_FirstShow/root/Image_Tips/Image_ok");
		Assert.False(Game.Shown(UI + "Tip_FirstShow/root"));
		// OK grants 30000 coins and 10 skills, shown on stage select and in the shop, and the gift
		// does not show on the next launch.
		Assert.Equal(30000, GameData.LoadCoin());
		Assert.Equal(10, GameData.LoadSuperSkillCount());
		Assert.Equal("30000", Game.Text(Stage + "/Top/Text_Gold"));
		Assert.Equal("x10", Game.Text(UI + "Shop/root/Mid/BuySkillTime/Image_gold/Text_usenumber"));
		Game.Relaunch(() => GameData.SaveRestart(1));
		Game.Wait(1);
		Assert.False(Game.Shown(UI + "Tip_FirstShow/root"));
	}

	[Fact]
	public void Tips_ExitTip_CancelStays_EnterOnItsHiddenOkDoesNothing_OkQuits()
	{
		Open(null);
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(Exit));
		Game.Click(Exit + "/Image_Tips/Image_cancel");
		Assert.False(Game.Shown(Exit));
		Assert.False(Engine.QuitRequested);
		// Escape reopens the tip. Focusing its OK and pressing Escape closes the tip, so the
		// following Return on the hidden OK does nothing. Once reopened, Return quits.
		Game.Key(KeyCode.Escape);
		EventSystem.current.SetSelectedGameObject(Game.Find(Exit + "/Image_Tips/Image_ok"));
		Game.Key(KeyCode.Escape);
		Game.Key(KeyCode.Return);
		Assert.False(Engine.QuitRequested);
		Game.Key(KeyCode.Escape);
		Game.Key(KeyCode.Return);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Screens_ShowUIAndEscape_GoBack()
	{
		// Each Escape goes back one level: shop to stage select, hero panel to challenge screen,
		// then challenge screen to stage select. From there, Escape opens the exit tip and another
		// press closes it.
		Open("Button_Shop");
		Assert.True(Game.Shown(UI + "Shop/root"));
		Assert.False(Game.Shown(Stage));
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(Stage));
		Assert.False(Game.Shown(UI + "Shop/root"));
		Game.Click(Stage + "/Button_Endless");
		Game.Click(UI + "ChallengeStage/root/Button_Start");
		Game.Key(KeyCode.Escape);
		Assert.False(Game.Shown(UI + "ChallengeStage/root/Button_Hero/root"));
		Assert.True(Game.Shown(UI + "ChallengeStage/root"));
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(Stage));
		Assert.False(Game.Shown(UI + "ChallengeStage/root"));
		Assert.Equal(UIName.m_StageSelect, GameData.LoadUIName());
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(Exit));
		Game.Key(KeyCode.Escape);
		Assert.False(Game.Shown(Exit));
		Assert.True(Game.Shown(Stage));
	}

	[Fact]
	public void Escape_ClosesOnePopUpAPress_InUIControlsOrder()
	{
		Open(null);
		string[] order = { "Tips_OpenStage_1", "Tips_OpenStage_2", "Tip_UnlockNextLevel", "Tip_UnlockAllLevel", "Tip_BuyThirdHero",
			"Tip_BuySecondHero", "Tips", "Tip_SDK", "Tip_FirstShow", "Tip_BuyArcherNow", "Tip_BuyWizardNow" };
		// All tips are shown, last first; each Escape then closes the first one still open in this
		// order and leaves the rest.
		foreach (string tip in order.Reverse()) Game.Send(UI + tip, "ShowTips");
		for (int i = 0; i < order.Length; i++)
		{
			Assert.True(order.Skip(i).All(t => Game.Shown(UI + t + "/root")), order[i]);
			Game.Key(KeyCode.Escape);
			Assert.False(Game.Shown(UI + order[i] + "/root"), order[i]);
		}
		Assert.True(Game.Shown(Stage));
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(Exit));
	}

	// Opened by its button the upgrade screen is a cancel screen (ShowUI(name, false)); back from a battle's
	// "upgrade" it is the current screen with its own back handler.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Escape_FromTheUpgradeScreen_ReturnsToStageSelect(bool fromBattle)
	{
		if (fromBattle)
		{
			// FirstGame, Restart and BackUpdate together open the upgrade screen at launch.
			Game.Begin(() => { Game.Veteran(); GameData.SaveFirstGame(1); GameData.SaveRestart(1); GameData.SaveBackUpdate(1); });
			Game.Wait(1);
		}
		else Open("Button_Update");
		Assert.True(Game.Shown(UI + "Update/root"));
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(Stage));
		Assert.False(Game.Shown(UI + "Update/root"));
		Assert.Equal(UIName.m_StageSelect, GameData.LoadUIName());
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Shown(Exit));
		// Neither path may log an exception.
		Assert.DoesNotContain(Game.Log, l => l.StartsWith("Exception"));
	}
}
