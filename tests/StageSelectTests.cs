/*
 * Checks the stage select screen of a returning player. It covers the forty stage buttons and
 * their lock, new and star states, which come from GoStage and the saved star strings. It also
 * covers the paging of the Content strip as focus moves, the hero panel that starts a stage, the
 * tips for locked stages, and the one-time tips at 60 and 100 stars. Open seeds the save through
 * Game.Begin, presses Start and waits a second. State reads a button's child objects into a short
 * string for the asserts.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StageSelectTests
{
	const string UI = "Canvas/UIControl/", S = UI + "StageSelect/root/", Heroes = S + "Button_Hero/root/Depth_4/Grid_HeroIcon/";

	static void Open(Action save)
	{
		Game.Begin(() => { Game.Veteran(); save(); });
		Game.Start();
		Game.Wait(1);
	}

	static string State(int stage)
	{
		UIButtonControl b = Game.Find(S + "Content/Stage" + stage).GetComponent<UIButtonControl>();
		// A lock takes precedence; otherwise it is new or cleared, plus how many of the three
		// stars are active.
		if (b.m_LockLevel.activeSelf) return b._boolFlagCanBuyThisLevle ? "locked, can buy" : "locked";
		int stars = (b.m_Star1.activeSelf ? 1 : 0) + (b.m_Star2.activeSelf ? 1 : 0) + (b.m_Star3.activeSelf ? 1 : 0);
		return (b.m_NewLevel.activeSelf ? "new " : "cleared ") + stars;
	}

	[Fact]
	public void StageSelectShowsProgressAndStartsAStage()
	{
		Open(() =>
		{
			// Stages 1 and 2 are cleared, and stage 3 is the newest.
			GameData.SaveGoStage(3);
			GameData.SaveStageStar(1, "100000001");
			GameData.SaveHeroAtkLevel(1, 3);
			GameData.SaveHeroHpLevel(1, 2);
		});
		Assert.Equal(40, Game.Find(S + "Content").transform.childCount);
		Assert.Equal("40", Game.Text(S + "Content/Stage40/Text"));
		// A cleared stage has one star plus one per goal met: 100000001 gives 3, and stage 2 with
		// no saved string gives 1, so the sum is 4. Stage 4, just past the newest, is locked but
		// can be bought.
		Assert.Equal("cleared 3", State(1));
		Assert.Equal("cleared 1", State(2));
		Assert.Equal("new 0", State(3));
		Assert.Equal("locked, can buy", State(4));
		Assert.Equal(4, GameData.LoadStarSumCount());
		// Focus starts on the newest stage.
		Assert.Equal("Stage3", EventSystem.current.currentSelectedGameObject.name);

		Transform content = Game.Find(S + "Content").transform;
		// Content x is 14043 on the first page and moves 1700 per ten stages: Stage11 gives 12343,
		// Stage21 gives 10643, and two Left clicks bring it back.
		Assert.Equal(14043f, content.localPosition.x, 1);
		EventSystem.current.SetSelectedGameObject(Game.Find(S + "Content/Stage11"));
		Game.Wait(2);
		Assert.Equal(12343f, content.localPosition.x, 1);
		EventSystem.current.SetSelectedGameObject(Game.Find(S + "Content/Stage21"));
		Game.Wait(2);
		Assert.Equal(10643f, content.localPosition.x, 1);
		Game.Click(S + "Button_arrow/Left");
		Game.Wait(2);
		Game.Click(S + "Button_arrow/Left");
		Game.Wait(2);
		Assert.Equal(14043f, content.localPosition.x, 1);

		Game.Click(S + "Content/Stage1");
		Assert.True(Game.Shown(S + "Button_Hero/root"));
		// The hero panel shows stage 1's goal texts, and both goal stars, since both were met.
		Assert.Equal("获得500分", Game.Text(S + "Button_Hero/root/m_Text2"));
		Assert.Equal("城堡HP不少于50% ", Game.Text(S + "Button_Hero/root/m_Text3"));
		Assert.True(Game.Shown(S + "Button_Hero/root/m_Star2") && Game.Shown(S + "Button_Hero/root/m_Star3"));
		EventSystem.current.SetSelectedGameObject(Game.Find(Heroes + "Button_Sword"));
		// Sword attack level 3 shows 16 and health level 2 shows 120; at level 1 they show 10 and
		// 100, and one attack level adds 3.
		Assert.Equal("16", Game.Text(S + "Button_Hero/root/m_TextAtk"));
		Assert.Equal("120", Game.Text(S + "Button_Hero/root/m_TextHp"));

		// The archer is not bought, so it opens the buy tip, and cancelling stays in Menu.
		Game.Click(Heroes + "Button_Archer");
		Assert.True(Game.Shown(UI + "Tip_BuyArcherNow/root"));
		Game.Click(UI + "Tip_BuyArcherNow/root/Image_Tips/Image_cancel");
		Assert.Equal("Menu", Engine.SceneName);
		EventSystem.current.SetSelectedGameObject(Game.Find(Heroes + "Button_Sword"));
		// Return on the focused Sword starts stage 1 as type 0.
		Game.Key(KeyCode.Return);
		Game.Wait(4);
		Assert.Equal("MainScene", Engine.SceneName);
		Assert.Equal(1, GameData.LoadStage());
		Assert.Equal(0, GameData.LoadStageType());
	}

	/// <summary>
	/// Each 1 in the string adds a star to a cleared stage, whatever its place, and a cleared stage
	/// with no string still has one. The newest stage shows new 0 whatever is saved for it.
	/// </summary>
	[Theory]
	[InlineData(1, "100000001", "cleared 3")]
	[InlineData(1, "000000010", "cleared 2")]
	[InlineData(1, "000000000", "cleared 1")]
	[InlineData(1, null, "cleared 1")]
	[InlineData(2, "", "new 0")]
	[InlineData(2, "10000001", "new 0")]
	[InlineData(3, "100000001", "new 0")]
	[InlineData(4, null, "locked, can buy")]
	[InlineData(5, null, "locked")]
	public void StageButtonStatesFollowSavedProgress(int stage, string stars, string state)
	{
		Open(() =>
		{
			GameData.SaveGoStage(3);
			if (stars != null) GameData.SaveStageStar(stage, stars);
		});
		Assert.Equal(state, State(stage));
		// For a string shorter than nine places, the loaded stage is also that stage.
		if (stars != null && stars.Length < 9) Assert.Equal(stage, GameData.LoadStage());
	}

	[Theory]
	[InlineData(4999, "Tips_OpenStage_2", "Tip_UnlockNextLevel")]
	[InlineData(5000, "Tip_UnlockNextLevel", "Tips_OpenStage_2")]
	public void LockedStageShowsItsTip(int coins, string tip, string other)
	{
		// Stage 4 is buyable: 5000 coins open the unlock tip and 4999 the not-enough-coins tip.
		// Stage 5 opens nothing, not even the hero panel.
		Open(() => { GameData.SaveGoStage(3); GameData.SaveCoin(coins); });
		Game.Click(S + "Content/Stage5");
		Assert.False(Game.Shown(UI + tip + "/root") || Game.Shown(UI + other + "/root") || Game.Shown(S + "Button_Hero/root"));
		Game.Click(S + "Content/Stage4");
		Assert.True(Game.Shown(UI + tip + "/root"));
		Assert.False(Game.Shown(UI + other + "/root") || Game.Shown(S + "Button_Hero/root"));
	}

	[Fact]
	public void SixtyStarsShowTheArcherTipOnce()
	{
		// Twenty stages at three stars each make exactly 60.
		Action stars = () =>
		{
			GameData.SaveGoStage(21);
			for (int i = 1; i <= 20; i++) GameData.SaveStageStar(i, "100000001");
		};
		// Stage 20 at two stars gives 59, one short, so no tip shows.
		Open(() => { stars(); GameData.SaveStageStar(20, "100000000"); });
		Assert.Equal(59, GameData.LoadStarSumCount());
		Assert.False(Game.Shown(UI + "Tip_AutoUseHero_2"));
		Game.Relaunch(() => { Game.Veteran(); stars(); });
		Game.Start();
		Game.Wait(1);
		Assert.Equal(60, GameData.LoadStarSumCount());
		Assert.True(Game.Shown(UI + "Tip_AutoUseHero_2"));
		// The tip sets ArcherTip to 1, which keeps it from showing on the next launch.
		Assert.Equal(1, GameData.LoadArcherTip());
		Game.Relaunch();
		Game.Start();
		Game.Wait(1);
		Assert.False(Game.Shown(UI + "Tip_AutoUseHero_2"));
	}

	[Fact]
	public void HundredStarsShowTheWizardTip_CursorOnTheNewestStageOnPageFour()
	{
		Open(() =>
		{
			GameData.SaveGoStage(35);
			// 34 stages at three stars give 102, past 100.
			for (int i = 1; i <= 34; i++) GameData.SaveStageStar(i, "100000001");
		});
		Game.Wait(1);
		Assert.Equal(102, GameData.LoadStarSumCount());
		Assert.True(Game.Shown(UI + "Tip_AutoUseHero_3"));
		Assert.Equal("Stage35", EventSystem.current.currentSelectedGameObject.name);
		// Stage35 is on page four, three 1700 steps left of the first page.
		Assert.Equal(14043f - 3 * 1700f, Game.Find(S + "Content").transform.localPosition.x, 1);
		// OK on the tip grants the wizard and enables its hero button.
		Game.Click(UI + "Tip_AutoUseHero_3/Image_Tips/Image_ok");
		Assert.Equal(1, GameData.LoadStageSelectShopHero(3));
		Assert.True(Game.Find(Heroes + "Button_Wizard").GetComponent<UnityEngine.UI.Button>().interactable);
	}
}
