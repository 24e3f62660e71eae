/*
 * Drives the battle result screen after a battle started through BattleTests.Battle, with progress
 * saved in GameData beforehand. LoadText fills the result texts and stage goals, and Play(win)
 * picks one of four panels. The star steps are sent to m_Root by hand, and ResultStar then gives
 * the nine-place star string. The panel buttons are clicked to check which scene, screen and saved
 * stage follow.
 */
using System;
using UnityEngine;
using Xunit;

public class ResultTests
{
	// Stage 1's goals: score 500 (star string place 0), castle health 50% (place 8).
	static void Goals(int score, int hp)
	{
		// The tenth argument is read back as m_Score, the eleventh as m_Perfect and the last as
		// m_TextGold; the eighteenth is the castle health checked against the goal of 50.
		Result.Instance.LoadText(500, 0, 0, 0, 0, 0, 0, 0, 50, score, 3, 0, 0, 0, 0, 0, 0, hp, 120);
	}

	[Fact]
	public void WinShowsTheMetGoalsAsStars()
	{
		BattleTests.Battle(() => GameData.SaveStage(1));
		Goals(600, 70);
		Assert.Equal("600", Game.Text("Result/m_Score"));
		Assert.Equal("3", Game.Text("Result/m_Perfect"));
		Assert.Equal("120", Game.Text("Result/m_TextGold"));
		// A win shows m_Root and the first star effect at once; the second and third effects are
		// checked only after the 0.2 second wait.
		Result.Instance.Play(true);
		Assert.True(Game.Shown("Result/m_Root"));
		Assert.True(Game.Shown("Result/m_StarEffect_1"));
		// Nothing here plays the panel's animation, so the test sends the star steps itself; each
		// enables the Animator of a star whose goal was met.
		Game.Send("Result/m_Root", "ShowStarOne");
		Game.Send("Result/m_Root", "ShowStarTwo");
		Assert.True(Game.Find("Result/m_Star1").GetComponent<Animator>().enabled);
		Assert.True(Game.Find("Result/m_Star2").GetComponent<Animator>().enabled);
		Game.Wait(0.2f);
		Assert.True(Game.Shown("Result/m_StarEffect_2"));
		Assert.True(Game.Shown("Result/m_StarEffect_3"));
		// 600 ≥ 500 sets place 0 and 70 ≥ 50 sets place 8, giving 100000001.
		Assert.Equal("100000001", Result.Instance.ResultStar());
	}

	[Theory]
	[InlineData(600, 40, "000000000", "100000000")]
	[InlineData(400, 60, "000000000", "000000001")]
	[InlineData(400, 40, "000000000", "000000000")]
	[InlineData(400, 40, "100000000", "100000000")]
	[InlineData(600, 70, "100000000", "100000001")]
	[InlineData(400, 60, "100000000", "100000001")]
	public void StarStringKeepsGoalsMetBefore(int score, int hp, string saved, string expected)
	{
		// The star string is saved before the battle, so the result merges with it.
		BattleTests.Battle(() => { GameData.SaveStage(1); GameData.SaveStageStar(1, saved); });
		Goals(score, hp);
		Result.Instance.Play(true);
		Game.Send("Result/m_Root", "ShowStarOne");
		Game.Send("Result/m_Root", "ShowStarTwo");
		Assert.Equal(score >= 500, Game.Find("Result/m_Star1").GetComponent<Animator>().enabled);
		Assert.Equal(hp >= 50, Game.Find("Result/m_Star2").GetComponent<Animator>().enabled);
		// Newly met places are turned on and saved ones are never cleared. Saved 100000000 with
		// health 60 gives 100000001, and saved 100000000 with score 400 still gives 100000000.
		Assert.Equal(expected, Result.Instance.ResultStar());
	}

	[Theory]
	[InlineData(1, 2, 0, true, "m_Root", "Button_Next", "MainScene", null, 2)]
	[InlineData(1, 1, 0, true, "m_Root", "Button_Next", "TheEnd", null, 1)]
	[InlineData(40, 40, 0, true, "m_Root4", "Button_Next", "TheEnd", null, 40)]
	[InlineData(40, 40, 0, true, "m_Root4", "Button_Finish", "Menu", "StageSelect", 40)]
	[InlineData(1, 1, 0, false, "m_Root2", "Button_Home", "Menu", "StageSelect", 1)]
	[InlineData(1, 1, 0, false, "m_Root2", "Button_Again", "MainScene", null, 1)]
	[InlineData(1, 1, 0, true, "m_Root", "Button_Update", "Menu", "Update", 1)]
	[InlineData(1, 1, 1, false, "m_Root3", "Button_Back", "Menu", "ChallengeStage", 1)]
	public void PanelButtonsLeadOn(int stage, int goStage, int type, bool win, string panel, string button, string scene, string screen, int stageAfter)
	{
		// SetEndlessResult gives the endless panel its score of 1200; type 1 shows m_Root3.
		BattleTests.Battle(() => { GameData.SaveStage(stage); GameData.SaveGoStage(goStage); GameData.SaveStageType(type); });
		Result.Instance.SetEndlessResult("1200", "45");
		Result.Instance.Play(win);
		// Exactly one panel is shown: m_Root for a win, m_Root2 for a loss, m_Root3 for type 1 and
		// m_Root4 for a win on stage 40.
		foreach (string p in new[] { "m_Root", "m_Root2", "m_Root3", "m_Root4" })
			Assert.Equal(p == panel, Game.Shown("Result/" + p));
		if (type == 1) Assert.Equal("1200", Game.Text("Result/m_EndlessScore"));
		if (!win && type == 0) Assert.True(Game.Find("Result/m_Root2").GetComponent<Animator>().GetBool("IsLoser"));
		// With goStage 2 ahead of stage 1, Next opens MainScene and saves stage 2. With goStage
		// equal to the stage, Next goes to TheEnd and the stage stays.
		Game.Click("Result/" + panel + "/" + button);
		Game.Wait(5);
		Assert.Equal(scene, Engine.SceneName);
		Assert.Equal(stageAfter, GameData.LoadStage());
		if (screen != null) Assert.True(Game.Shown("Canvas/UIControl/" + screen + "/root"));
	}
}
