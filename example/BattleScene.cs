// Scene 1 "MainScene" built in code: the battle scene's objects, inspector fields and button events.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class BattleScene
{
	static void Hide(params GameObject[] gos)
	{
		foreach (GameObject go in gos)
			go.SetActive(false);
	}

	/// <summary>
	/// Registered as scene 1 by Scenes.Register. It runs Common first and Activate last, so every
	/// object, field and listener below is in place before Activate is called.
	/// </summary>
	public static void Build()
	{
		Common();

		// Fill gets the UIGame that Add returns and hands it back, so the gold label can be set to
		// "0" at once.
		UIGame game = Fill(Add<UIGame>(Root("UIGame")));
		game.m_TextGold.text = "0";
		// Each star gets its label child before Hide turns the star off, so the star is complete
		// when a script shows it.
		foreach (GameObject star in new[] { game.m_ObjFirstStar, game.m_ObjSecondStar, game.m_ObjThirdStar })
			Label(star, "Text", "★");
		Hide(game.m_CursorHand, game.m_ObjFirstStar, game.m_ObjSecondStar, game.m_ObjThirdStar);

		// The tutorial: the dialogue TextMesh sits two levels inside its bubble, which First shows and hides.
		First first = Add<First>(Root("First"));
		Add<Animator>(first.gameObject);
		first.m_HeroDialoge = Add<TextMesh>(first.gameObject, "HeroBubble/Bubble/Text");
		first.m_BossDialoge = Add<TextMesh>(first.gameObject, "BossBubble/Bubble/Text");
		first.m_BossOut = Add<Animator>(first.gameObject, "m_Boss");
		// Fill runs only after the three fields above are set by hand, so the paths Add created
		// are the ones those fields hold.
		Fill(first);
		Label(first.m_Guide1, "Text", "按确定键，英雄攻击怪物");
		Label(first.m_Guide2, "Text", "按确定键，使用技能");
		Label(first.m_Guide3, "Text", "按确定键，继续战斗");
		Label(first.m_FirstLogin, "Text", "新手教学完成！");
		Btn(first.m_FirstLogin, "Button_Home", () => first.GoHome());
		// The two bubbles are found through Child because no field of First points at them.
		Hide(Child(first.gameObject, "HeroBubble"), Child(first.gameObject, "BossBubble"), first.m_Boss, first.m_FirstText.gameObject,
			first.m_FirstLogin, first.m_HeroHeroHero, first.m_Guide1, first.m_Guide2, first.m_Guide3);

		// Pause: child 0 is the menu, m_Tips the confirmation.
		UIPause pause = Add<UIPause>(Root("UIPause"));
		GameObject menu = Child(pause.gameObject, "Menu");
		Label(menu, "Text", "暂停");
		// Resume, Home and Restart go to IsShowPause, IsGoHome and IsReset. The confirmation
		// panel's OK and Cancel go to Submit and HideTips.
		Btn(menu, "Button_Resume", () => pause.IsShowPause());
		Btn(menu, "Button_Home", () => pause.IsGoHome());
		Btn(menu, "Button_Restart", () => pause.IsReset());
		Fill(pause);
		Label(pause.m_Tips, "Text", "确定吗？");
		Btn(pause.m_Tips, "Button_Ok", () => pause.Submit());
		Btn(pause.m_Tips, "Button_Cancel", () => pause.HideTips());
		Hide(menu, pause.m_Tips);

		// Result: win, lose, endless and last-stage panels, each with the animation events of StarOne.
		Result result = Add<Result>(Root("Result"));
		// "TheEnd" is the name that Scenes.Register gives scene 2.
		result.strNextLevelName = "TheEnd";
		Fill(result);
		Add<Animator>(result.m_Root2);
		// Both star animators start disabled; the one on m_Root2 stays enabled.
		Add<Animator>(result.m_Star1).enabled = false;
		Add<Animator>(result.m_Star2).enabled = false;
		// panels and titles pair up by index (win, lose, endless, last stage), so both arrays must
		// keep the same length and order.
		GameObject[] panels = { result.m_Root, result.m_Root2, result.m_Root3, result.m_Root4 };
		string[] titles = { "胜利", "失败", "挑战结束", "全部通关" };
		for (int i = 0; i < panels.Length; i++)
		{
			Add<StarOne>(panels[i]);
			Label(panels[i], "Text", titles[i]);
		}
		// The win panel and the last-stage panel both have Next. Only the last-stage panel has
		// Finish, which calls TheEnd.
		Btn(result.m_Root, "Button_Next", () => result.BeNextLevel());
		Btn(result.m_Root4, "Button_Next", () => result.BeNextLevel());
		Btn(result.m_Root4, "Button_Finish", () => result.TheEnd());
		// The win and lose panels share the same Home, Again and Update buttons. The lambdas
		// capture only result, not the loop variable.
		foreach (GameObject panel in new[] { result.m_Root, result.m_Root2 })
		{
			Btn(panel, "Button_Home", () => result.BackHome());
			Btn(panel, "Button_Again", () => result.Again());
			Btn(panel, "Button_Update", () => result.ResultGoToUpdateOnClick());
		}
		// The endless panel has no Next; Back calls BackToLast.
		Btn(result.m_Root3, "Button_Back", () => result.BackToLast());
		Btn(result.m_Root3, "Button_Again", () => result.Again());
		// The hit result display sits under the win panel, so it shows and hides with that panel.
		Fill(Add<UIHitResult>(result.m_Root, "UIHitResult"));
		Hide(panels);
		Hide(result.m_AllOver, result.m_StarEffect_1, result.m_StarEffect_2, result.m_StarEffect_3);

		UIStarRemind remind = Fill(Add<UIStarRemind>(Root("UIStarRemind")));
		Add<Animator>(remind.gameObject);

		// Pools: a coin and a damage number (its TextMesh at child 0 of child 0) to copy from.
		GameObject gold = Root("GoldPool");
		Add<GoldPool>(gold);
		// The Gold template is hidden as soon as GoldFly is added, so only copies of it appear.
		Hide(Add<GoldFly>(gold, "Gold").gameObject);
		GameObject damage = Root("FontEnemyDamage");
		Add<FontEnemyDamage>(damage);
		Add<TextMesh>(damage, "Damage/Scale/Text");
		Hide(Child(damage, "Damage"));

		Add<Mastersocket>(Root("Mastersocket"));
		Fill(Add<CurrentHero>(Root("CurrentHero")));

		UIEnemyWaves waves = Fill(Add<UIEnemyWaves>(Root("UIEnemyWaves")));
		Add<Animator>(waves.gameObject);
		waves.m_ShowHeadAndWarnTime = 1f;
		Hide(waves.m_Head);

		// Skill effects: NcSkill's curve and ParticleSkill's particles at child 0, hidden until played.
		Hide(Add<NcCurveAnimation>(Add<NcSkill>(Root("NcSkill")).gameObject, "Effect").gameObject);
		// The particle components all go on the Skill child, and UIDepth on that child gets order
		// 10. The parent that holds ParticleSkill stays active.
		GameObject skill = Child(Add<ParticleSkill>(Root("ParticleSkill")).gameObject, "Skill");
		Add<ParticleSystem>(skill);
		Add<Renderer>(skill);
		Add<ParticaleAnimator>(skill);
		Add<RenderQuene>(skill);
		Add<UIDepth>(skill).order = 10;
		Hide(skill);
		Fill(Add<SuperSkillCount>(Root("SuperSkillCount")));

		// The same loading screen the menu builds is placed here under a new Canvas root, before
		// Activate.
		MenuScene.BuildLoading(Root("Canvas"));
		Activate();
	}
}
