/*
 * Tests that start the battle scene on the simulated engine, call the battle's scripts or send
 * them messages, and then check the UI, the object pools, the hit zone and the skill effects.
 * Every test begins with Battle, which starts scene 1 from a veteran save, lets an optional
 * callback change that save first, and then advances 0.1 s. Assertions read engine state directly
 * (Time.timeScale, Engine.SceneName, components found by path) or go through the Game helpers.
 */
using System;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Game.Veteran and the optional save callback run inside the lambda passed to Game.Begin, so
	/// they act before scene 1 is built; the 0.1 s wait follows so that the scene's scripts can run
	/// before the caller asserts.
	/// </summary>
	public static void Battle(Action save = null)
	{
		Game.Begin(() => { Game.Veteran(); if (save != null) save(); }, scene: 1);
		Game.Wait(0.1f);
	}

	/// <summary>
	/// Each row picks a leaving button and the scene that should be active 5 s after the
	/// confirmation's Ok: Home leads to Menu, and Restart leads to MainScene.
	/// </summary>
	[Theory]
	[InlineData("Button_Home", "Menu")]
	[InlineData("Button_Restart", "MainScene")]
	public void PauseMenuResumesOrLeaves(string button, string scene)
	{
		Battle();
		Game.Send("UIPause", "IsShowPause");
		Game.Wait(0.1f);
		Assert.True(Game.Shown("UIPause/Menu"));
		Assert.True(Game.Shown("UIGame/m_CursorHand"));
		// While the pause menu is shown, game time stands still, and Resume must restore timeScale
		// to 1.
		Assert.Equal(0f, Time.timeScale);
		Game.Click("UIPause/Menu/Button_Resume");
		Assert.False(Game.Shown("UIPause/Menu"));
		Assert.Equal(1f, Time.timeScale);

		Game.Send("UIPause", "IsShowPause");
		Game.Click("UIPause/Menu/" + button);
		Game.Wait(0.1f);
		// A leaving button does not leave at once: it opens a tips dialog, time stays at 0 until
		// Ok is clicked, and the scene change comes only after that.
		Assert.True(Game.Shown("UIPause/m_Tips"));
		Assert.Equal(0f, Time.timeScale);
		Game.Click("UIPause/m_Tips/Button_Ok");
		Assert.Equal(1f, Time.timeScale);
		Game.Wait(5);
		Assert.Equal(scene, Engine.SceneName);
		if (scene == "Menu") Assert.True(Game.Shown("Canvas/UIControl/StageSelect/root"));
	}

	[Fact]
	public void GoalsRevealStarsAfterTheReminder()
	{
		Battle();
		// With 500 as the goal and 600 reached, the first star goal text and the StarRemind 1
		// animation are checked. The first star must still be hidden after 1.5 s and shown after
		// 2.1 s, which bounds its delay between those two times.
		UIStarRemind.Instance.CheckCondition(500, 0, 0, 0, 600, 0, 0, 0, 0);
		Assert.Equal("获得500分", Game.Text("UIStarRemind/m_Text1"));
		Assert.Equal("StarRemind 1", Game.Find("UIStarRemind").GetComponent<Animator>().currentState);
		Game.Wait(1.5f);
		Assert.False(Game.Shown("UIGame/m_ObjFirstStar"));
		Game.Wait(0.6f);
		Assert.True(Game.Shown("UIGame/m_ObjFirstStar"));
		// A second call (700 reached) plus a base HP percent of 50 against 80 must reveal the
		// second star within 0.1 s, and the third star must stay hidden.
		UIStarRemind.Instance.CheckCondition(500, 0, 0, 0, 700, 0, 0, 0, 0);
		UIStarRemind.Instance.BasePercent(50, 80);
		Assert.Equal("城堡HP50% ", Game.Text("UIStarRemind/m_Text2"));
		Game.Wait(0.1f);
		Assert.True(Game.Shown("UIGame/m_ObjSecondStar"));
		Assert.False(Game.Shown("UIGame/m_ObjThirdStar"));
	}

	[Fact]
	public void PlayingStarsRevealNoFurtherStarWithoutAGoal()
	{
		Battle();
		// Two playing-star calls 0.4 s apart reveal the first star; after that, NoMiss(3, 2) with
		// no set goal must not reveal the second star.
		UIStarRemind.Instance.ShowThirdStarPlaying();
		Game.Wait(0.4f);
		UIStarRemind.Instance.ShowThirdStarPlaying();
		Game.Wait(0.4f);
		Assert.True(Game.Shown("UIGame/m_ObjFirstStar"));
		UIStarRemind.Instance.NoMiss(3, 2);
		Game.Wait(0.1f);
		Assert.False(Game.Shown("UIGame/m_ObjSecondStar"));
	}

	[Fact]
	public void WaveCountsWarningsAndHitCounts()
	{
		Battle();
		UIEnemyWaves.Instance.ShowEnemyWave(3, 5, 7);
		Assert.Equal("3", Game.Text("UIEnemyWaves/m_Left"));
		Assert.Equal("5", Game.Text("UIEnemyWaves/m_Right"));
		UIEnemyWaves.Instance.ShowHeadAndWarn(true, 2);
		Assert.True(Game.Shown("UIEnemyWaves/m_Head"));
		Animator anim = Game.Find("UIEnemyWaves").GetComponent<Animator>();
		// The elite warning animation must not have begun after 0.5 s, and must be running by 1.1
		// s.
		Game.Wait(0.5f);
		Assert.Null(anim.currentState);
		Game.Wait(0.6f);
		Assert.Equal("EliteWaveTips", anim.currentState);

		// The perfect and miss counts set on UIGame must show up on the result screen when the
		// result plays.
		UIGame.Instance.m_PerfectNumber = 4;
		UIGame.Instance.m_FailNumber = 2;
		Result.Instance.Play(true);
		Assert.Equal("4", Game.Text("Result/m_Root/UIHitResult/m_PerfectCount1"));
		Assert.Equal("2", Game.Text("Result/m_Root/UIHitResult/m_MissCount1"));
	}

	[Fact]
	public void EndlessWaveNumberOnly()
	{
		// Saving stage type 1 before the scene starts makes the wave display show only the third
		// argument (7) in the endless field, and not the left count.
		Battle(() => GameData.SaveStageType(1));
		UIEnemyWaves.Instance.ShowEnemyWave(3, 5, 7);
		Assert.Equal("7", Game.Text("UIEnemyWaves/m_EndlessWave"));
		Assert.NotEqual("3", Game.Text("UIEnemyWaves/m_Left"));
	}

	[Fact]
	public void DamageNumbersFromThePool()
	{
		Battle();
		// Each damage number is shown with a leading minus and placed at the given position. Two
		// calls fill two pool entries; once entry 1 is deactivated, the next call must reuse it
		// rather than grow the pool.
		FontEnemyDamage.m_FontEnemyDamage.ShowHpFont("25", new Vector3(1, 2, 3));
		FontEnemyDamage.m_FontEnemyDamage.ShowHpFont("30", new Vector3(4, 5, 6));
		Transform pool = Game.Find("FontEnemyDamage").transform;
		Assert.Equal(2, pool.childCount);
		Assert.Equal("-25", pool.GetChild(0).Find("Scale/Text").GetComponent<TextMesh>().text);
		Assert.Equal("-30", pool.GetChild(1).Find("Scale/Text").GetComponent<TextMesh>().text);
		Assert.True(pool.GetChild(1).gameObject.activeSelf);
		Assert.Equal(4f, pool.GetChild(1).position.x);
		pool.GetChild(1).gameObject.SetActive(false);
		FontEnemyDamage.m_FontEnemyDamage.ShowHpFont("40", new Vector3(7, 8, 9));
		Assert.Equal(2, pool.childCount);
		Assert.Equal("-40", pool.GetChild(1).Find("Scale/Text").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void CoinsFlyToTheHeroAndAddToTheGold()
	{
		Battle();
		// Two coins worth 50 and 30 must not count toward the gold after 3 s, when the first coin
		// is within 1 unit of the hero's gold target on x. By 4 s the gold is 80 (50 + 30), both
		// coins are inactive, and showing two more reuses them (the pool stays at 2).
		GoldPool.m_GoldPool.ShowGold(new Vector3(5, 1, 0), 50);
		GoldPool.m_GoldPool.ShowGold(new Vector3(-5, 1, 0), 30);
		Transform pool = Game.Find("GoldPool").transform;
		Assert.Equal(2, pool.childCount);
		Game.Wait(3);
		Assert.Equal(0, UIGame.Instance._Gold);
		Vector3 target = CurrentHero.m_CurrentHero.GoldTarget.localPosition;
		Assert.True(Math.Abs(pool.GetChild(0).localPosition.x - target.x) < 1f);
		Game.Wait(1);
		Assert.Equal(80, UIGame.Instance._Gold);
		Assert.Equal("80", Game.Text("UIGame/m_TextGold"));
		Assert.False(pool.GetChild(0).gameObject.activeSelf);
		Assert.False(pool.GetChild(1).gameObject.activeSelf);
		GoldPool.m_GoldPool.ShowGold(new Vector3(5, 1, 0), 50);
		GoldPool.m_GoldPool.ShowGold(new Vector3(-5, 1, 0), 30);
		Assert.Equal(2, pool.childCount);
	}

	/// <summary>
	/// Builds an object named and tagged with the given tag at x. Without a parent it gets a T;
	/// with a parent it becomes a child that has no T of its own, so hits on it must reach the
	/// parent's component. It always returns a new Collider.
	/// </summary>
	static Collider Body<T>(string tag, float x, GameObject parent = null) where T : Component
	{
		GameObject go = new GameObject(tag);
		if (parent == null) go.AddComponent<T>(); else go.transform.SetParent(parent.transform);
		go.tag = tag;
		go.transform.position = new Vector3(x, 0, 0);
		return go.AddComponent<Collider>();
	}

	[Fact]
	public void HitZoneHurtsEnemiesAndReturnsArrows()
	{
		Battle();
		Mastersocket zone = Game.Find("Mastersocket").GetComponent<Mastersocket>();
		Enemy monster = Body<Enemy>("Monster", 1).GetComponent<Enemy>();
		Enemy boss = Body<Enemy>("Boss", 1).GetComponent<Enemy>();
		boss.health = 15;
		GameObject longBody = new GameObject("Long");
		Enemy longOne = longBody.AddComponent<Enemy>();
		Collider part = Body<Enemy>("MonsterLong", 1, longBody);
		Collider arrow = Body<Arrow>("Arrow", -2);
		Collider other = Body<Enemy>("Untagged", 1);
		Collider pooled = Body<Arrow>("Arrow", -3);
		pooled.gameObject.SetActive(false);
		// part enters twice and pooled enters while it is inactive; the asserts show that the
		// duplicate costs longOne only one hit and that the pooled arrow is never moved.
		foreach (Collider c in new[] { monster.GetComponent<Collider>(), boss.GetComponent<Collider>(), part, arrow, other, part, pooled })
			zone.OnTriggerEnter(c);
		Game.Send("Mastersocket", "Atk");
		pooled.gameObject.SetActive(true);
		// Each Atk takes 10 from every tagged enemy in the zone: monster goes 100 to 90, and boss
		// goes 15 to 5. The Untagged body keeps its 100.
		Assert.Equal(90, monster.health);
		Assert.Equal(90, longOne.health);
		Assert.Equal(100, other.GetComponent<Enemy>().health);
		Assert.Equal(5, boss.health);
		Game.Send("Mastersocket", "Atk");
		Assert.Equal(80, monster.health);
		// The second Atk takes boss to -5 and deactivates it, so the third Atk leaves it at -5
		// while monster still drops to 70.
		Assert.False(boss.gameObject.activeSelf);
		Game.Send("Mastersocket", "Atk");
		Assert.Equal(70, monster.health);
		Assert.Equal(-5, boss.health);
		// The active arrow moves left from -2 past -2.5, while the arrow that was inactive on
		// entry stays at -3.
		Assert.True(arrow.transform.position.x < -2.5f);
		Assert.Equal(-3f, pooled.transform.position.x);
	}

	[Fact]
	public void SkillEffectsRenderOrderAndParticles()
	{
		Battle();
		NcSkill.Instance.PlayParticles();
		Game.Wait(0.1f);
		Assert.True(Game.Shown("NcSkill/Effect"));
		// The effect is shown with an m_FloatTime of 0.5, and 1 s later it must be hidden again.
		Assert.Equal(0.5f, Game.Find("NcSkill/Effect").GetComponent<NcCurveAnimation>().m_FloatTime);
		Game.Wait(1);
		Assert.False(Game.Shown("NcSkill/Effect"));

		ParticleSkill.Instance.Open();
		Game.Wait(0.5f);
		GameObject skill = Game.Find("ParticleSkill/Skill");
		Assert.True(skill.activeInHierarchy);
		Assert.Equal(10, skill.GetComponent<Renderer>().sortingOrder);
		Assert.Equal(4000, skill.GetComponent<Renderer>().material.renderQueue);
		// With timeScale at 0, the particle time must still pass 0.8 over the next 0.5 s, so its
		// progress does not follow scaled time; Close then deactivates the skill object.
		Time.timeScale = 0;
		Game.Wait(0.5f);
		Assert.True(skill.GetComponent<ParticleSystem>().time > 0.8f);
		ParticleSkill.Instance.Close();
		Assert.False(skill.activeSelf);
	}
}
