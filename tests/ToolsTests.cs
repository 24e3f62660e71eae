/*
 * Checks the TheEnd scene's delayed hand and its return home, and the CSV tables loaded into the
 * config singletons. It also checks the file CSVHelper.SaveCSV writes and how TaskFast's scaled
 * and unscaled delays behave while timeScale is 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	[Fact]
	public void EndingShowsTheHandAfter13SecondsThenGoesHome()
	{
		// scene: 2 starts in TheEnd. At 12.5 s the hand is not up and OK does not leave; by 13.1 s
		// it is up, and the next OK goes to stage select.
		Game.Begin(Game.Veteran, scene: 2);
		Game.Wait(12.5f);
		Assert.False(Game.Shown("TheEnd/m_HandMouse"));
		Game.Click("TheEnd/m_Ok");
		Game.Wait(0.6f);
		Assert.Equal("TheEnd", Engine.SceneName);
		Assert.True(Game.Shown("TheEnd/m_HandMouse"));
		Game.Click("TheEnd/m_Ok");
		Game.Wait(5);
		Assert.Equal("Menu", Engine.SceneName);
		Assert.True(Game.Shown("Canvas/UIControl/StageSelect/root"));
	}

	[Fact]
	public void TablesLoadIntoTheConfigs()
	{
		BattleTests.Battle();
		// Exactly these five tables are loaded, keyed by name.
		Assert.Equal(new[] { "HeroValue", "Lottery", "PrincessValue", "ScreenConfig", "StageStar" },
			new SortedSet<string>(CSVHelper.csvStrList.Keys));
		Assert.Equal(40, ScreenConfig.s_instance.screenLevel.Count);
		Assert.Equal(500, StageStar.m_Instance.m_Infos[0].m_Score);
		Assert.Equal(10, HeroValue.m_Instance.GetHeroValueInfo(1, 1).attack);
		Assert.Equal(10, CurrentHero.m_CurrentHero.HeroState.heroAttr.ATK);
	}

	[Fact]
	public void SaveCsvWritesOneLinePerSpawn()
	{
		// The directory is freshly named, so the read works only if SaveCSV creates it.
		string path = Path.Combine(Path.GetTempPath(), "waves-" + Guid.NewGuid(), "waves.csv");
		CSVHelper.SaveCSV(new List<EnemyWave> {
			new EnemyWave { wave = 1, PopIndex = 2, PopPos = 3, PopTime = 1.5f },
			new EnemyWave { wave = 2, PopIndex = 0, PopPos = 1, PopTime = 4f } }, path);
		// One line per wave: wave, PopIndex, PopPos, PopTime, then 0, with 1.5 and 4 printed
		// unpadded.
		Assert.Equal(new[] { "1,2,3,1.5,0", "2,0,1,4,0" }, File.ReadAllLines(path));
		// A second save replaces the file's lines rather than appending.
		CSVHelper.SaveCSV(new List<EnemyWave> { new EnemyWave { wave = 9, PopIndex = 8, PopPos = 7, PopTime = 6f } }, path);
		Assert.Equal(new[] { "9,8,7,6,0" }, File.ReadAllLines(path));
	}

	[Fact]
	public void TaskDelaysUnderAZeroTimeScale()
	{
		Game.Begin();
		Game.Wait(0.1f);
		var ran = new List<string>();
		// With time frozen only unscaled tasks run: the 0-second one by 0.9 s and the 1-second one
		// between 0.9 and 1.1 s. Scaled tasks wait for timeScale 1 and then one more second. The
		// task passed to TaskKiller never runs.
		Time.timeScale = 0;
		TaskFast.AddTask(1, () => ran.Add("scaled"));
		TaskFast.AddTask<string>(1, ran.Add, "scaledArg");
		TaskFast.AddUnScaleTask(1, () => ran.Add("unscaled"));
		TaskFast.AddUnScaleTask<string>(0, ran.Add, "now");
		Task killed = TaskFast.AddTask(1, () => ran.Add("killed"));
		TaskFast.TaskKiller(killed, 0.5f);
		Game.Wait(0.9f);
		Assert.Equal(new[] { "now" }, ran);
		Game.Wait(0.2f);
		Assert.Equal(new[] { "now", "unscaled" }, ran);
		Game.Wait(2);
		Assert.Equal(new[] { "now", "unscaled" }, ran);
		Time.timeScale = 1;
		Game.Wait(1.1f);
		Assert.Equal(new[] { "now", "unscaled", "scaled", "scaledArg" }, ran);
	}
}
