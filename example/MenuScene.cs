// Scene 0 "Menu" built in code: the objects, components, inspector fields and button events the scene holds.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Program.Main calls Register before LoadScene(0). Each index is bound to the scene name and to
/// the builder that creates that scene's objects.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, "Menu", MenuScene.Build);
		Engine.RegisterScene(1, "MainScene", BattleScene.Build);
		Engine.RegisterScene(2, "TheEnd", EndScene.Build);
	}
}

public static class MenuScene
{
	// Objects several scripts point at, by the field name they use; set before Fill.
	static Dictionary<string, object> s_Shared;

	/// <summary>
	/// Adds T and copies s_Shared entries into T's public instance fields by matching name. A field
	/// is filled only while it is still null, so fields set by hand before Make keep their values.
	/// Fill then runs. For example, Make&lt;UIShop&gt; picks up the shop's gold Text from the
	/// "m_ShopCurrentGold" entry. s_Shared must already exist, which Build ensures by creating it
	/// first.
	/// </summary>
	static T Make<T>(GameObject go) where T : Component
	{
		T c = Add<T>(go);
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (s_Shared.ContainsKey(f.Name) && f.GetValue(c) == null)
				f.SetValue(c, s_Shared[f.Name]);
		Fill(c);
		// Filled objects go under the first child "root", so they show and hide with it.
		Transform t = go.transform;
		// The loop goes from the last child down to index 1, so moving a child under child 0 never
		// shifts an index that is still to be read. With children root, A, B, it moves B first,
		// then A.
		if (t.childCount > 0 && t.GetChild(0).name == "root")
			for (int i = t.childCount - 1; i > 0; i--)
				t.GetChild(i).SetParent(t.GetChild(0));
		return c;
	}

	/// <summary>
	/// Returns its argument, so it can wrap a Child or Label call inline.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// A pop-up under UIControl: its first child "root" (the content the scripts toggle) starts hidden.
	static GameObject Pop(GameObject ui, string name, string text)
	{
		// Only the pop-up's root is hidden. The tip script is later added to the root's parent,
		// which stays active.
		GameObject root = Hidden(Child(ui, name + "/root"));
		Label(root, "Image_Tips/Text", text);
		return root;
	}

	// The hero picker a screen opens: Button_Hero/root with the hero buttons, their locks and info panels.
	static GameObject HeroPanel(GameObject screen, string prefix)
	{
		// Only the picker's root is hidden. Its parent, Button_Hero, later gets the hero-load
		// script.
		GameObject root = Hidden(Child(screen, "root/Button_Hero/root"));
		Add<OnEnableOrOnDisable>(root);
		string[] heroes = { "Sword", "Archer", "Wizard" };
		string[] slots = { "First", "Second", "Third" };
		for (int i = 0; i < 3; i++)
		{
			// The first hero's info panel starts visible and the other two start hidden.
			GameObject info = Label(root, "Depth_4/Hero_Ability/Heroinformation_" + (i + 1), heroes[i]).gameObject;
			if (i > 0) Hidden(info);
			// The click listener is empty; choosing a hero goes through UIButtonControl.onSelect,
			// which Hero wires up.
			GameObject b = Btn(root, "Depth_4/Grid_HeroIcon/Button_" + heroes[i], () => { }).gameObject;
			Add<UIButtonControl>(b);
			// The key is prefix, slot and "Hero", for example "m_StageSelect" + "Second" + "Hero"
			// gives "m_StageSelectSecondHero". Build reads these keys afterwards.
			s_Shared[prefix + slots[i] + "Hero"] = b;
			// Only the second and third heroes get a lock, under the same key plus "Lock", such as
			// "m_EndlessThirdHeroLock".
			if (i > 0)
				s_Shared[prefix + slots[i] + "HeroLock"] = Label(b, "Lock", "lock").gameObject;
		}
		return root;
	}

	static Button Hero(GameObject heroRoot, int n, Action<int> load)
	{
		// n counts from 1, and the children are in the order HeroPanel created them: Sword,
		// Archer, Wizard. So n = 2 picks the Archer button.
		Transform b = heroRoot.transform.Find("Depth_4/Grid_HeroIcon").GetChild(n - 1);
		b.GetComponent<UIButtonControl>().onSelect.AddListener(() => load(n));
		return b.GetComponent<Button>();
	}

	static GameObject Shared(string name)
	{
		// A missing key throws KeyNotFoundException, and an entry that is not a GameObject throws
		// InvalidCastException. Callers must therefore run after the entry is written.
		return (GameObject)s_Shared[name];
	}

	public static void Build()
	{
		// A fresh dictionary on each build keeps entries from an earlier load of this scene from
		// reaching the new objects.
		s_Shared = new Dictionary<string, object>();
		Common();
		Add<Pay>(Root("Pay"));

		// The screens UIControl.ShowUI switches; only the login screen's root shows at first.
		GameObject canvas = Root("Canvas");
		GameObject ui = Child(canvas, "UIControl");
		// Added first, so its Escape handling runs before the screens' own in each frame.
		UIControl control = Add<UIControl>(ui);
		string[] names = { "Login", "StageSelect", "Update", "ChallengeStage", "Shop", "UI_HappyWheel" };
		// Paired with names by index. Login has no gold label, so its entry is null and its root
		// stays shown. For every other screen, the root is hidden and its gold Text is stored
		// under that name, for example Shop gives "m_ShopCurrentGold".
		string[] golds = { null, "m_RollCurrentGold", "m_CurrentGold", "m_ChallengeCurrentGold", "m_ShopCurrentGold", "m_HappyCurrentGold" };
		GameObject[] screens = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			screens[i] = Child(ui, names[i]);
			GameObject root = Child(screens[i], "root");
			if (i > 0)
			{
				Hidden(root);
				s_Shared[golds[i]] = Label(root, "Top/Text_Gold", "0");
			}
		}
		GameObject login = screens[0], stage = screens[1], update = screens[2], endless = screens[3], shop = screens[4], wheel = screens[5];
		GameObject loginRoot = Child(login, "root"), stageRoot = Child(stage, "root"), wheelRoot = Child(wheel, "root");
		GameObject mid = Child(update, "root/Mid"), shopMid = Child(shop, "root/Mid");
		// The upgrade screen's gold label is shared under a second field name as well.
		s_Shared["m_UpdateCurrentGold"] = s_Shared["m_CurrentGold"];
		s_Shared["m_TextSuperSkillCount"] = Label(shopMid, "BuySkillTime/Image_gold/Text_usenumber", "x0");
		s_Shared["m_StageSelectOriginalMousePosition"] = Child(stageRoot, "Button_Update");
		s_Shared["m_UpdateOriginalMousePositon"] = Child(mid, "SwordUpdate/Update/Grid_Atk/Button_AtkUp");
		s_Shared["m_ShopOriginalMousePosion"] = Child(shopMid, "Coin_1");
		s_Shared["m_EndlessMousePosition"] = Child(endless, "root/Button_Start");
		// Both HeroPanel calls must come before the reads of the keys they write, below and in the
		// stage select and shop setup.
		GameObject stageHero = HeroPanel(stage, "m_StageSelect");
		GameObject endlessHero = HeroPanel(endless, "m_Endless");
		s_Shared["m_StageSelectHero"] = stageHero;
		s_Shared["m_EndlessSelectHero"] = endlessHero;
		s_Shared["m_StageInfoSecond"] = stageHero.transform.Find("Depth_4/Hero_Ability/Heroinformation_2").gameObject;
		s_Shared["m_StageInfoThird"] = stageHero.transform.Find("Depth_4/Hero_Ability/Heroinformation_3").gameObject;
		s_Shared["m_EndlessInfoSecond"] = endlessHero.transform.Find("Depth_4/Hero_Ability/Heroinformation_2").gameObject;
		s_Shared["m_EndlessInfoThird"] = endlessHero.transform.Find("Depth_4/Hero_Ability/Heroinformation_3").gameObject;
		// These aliases point the go-to fields at the same Archer and Wizard buttons HeroPanel
		// stored.
		s_Shared["m_GoToArcher"] = s_Shared["m_StageSelectSecondHero"];
		s_Shared["m_GoToMarster"] = s_Shared["m_StageSelectThirdHero"];
		s_Shared["m_GoToArcherEndless"] = s_Shared["m_EndlessSecondHero"];
		s_Shared["m_GoToMarsterEndless"] = s_Shared["m_EndlessThirdHero"];

		// The tip pop-ups under UIControl.
		GameObject tipStage1 = Pop(ui, "Tips_OpenStage_1", "通关后开启");
		GameObject coinLess = Pop(ui, "Tips_OpenStage_2", "金币不足");
		s_Shared["m_CoinLess"] = coinLess;
		GameObject exit = Pop(ui, "Tips", "确定退出游戏？");
		GameObject skills99 = Pop(ui, "Tip_99skills", "国王的零食最多99个");
		GameObject nextLevel = Pop(ui, "Tip_UnlockNextLevel", "花费5000金币开启下一关？");
		GameObject allLevel = Pop(ui, "Tip_UnlockAllLevel", "开启全部关卡");
		GameObject buySecond = Pop(ui, "Tip_BuySecondHero", "购买弓箭手？");
		GameObject buyThird = Pop(ui, "Tip_BuyThirdHero", "购买魔法师？");
		GameObject archerNow = Pop(ui, "Tip_BuyArcherNow", "弓箭手尚未解锁，去购买？");
		GameObject wizardNow = Pop(ui, "Tip_BuyWizardNow", "魔法师尚未解锁，去购买？");
		GameObject sdk = Pop(ui, "Tip_SDK", "支付未完成");
		GameObject firstShow = Pop(ui, "Tip_FirstShow", "新手礼包：30000金币，10个国王的零食");
		// The two auto-unlock tips have no root child; the whole object is hidden and labelled at
		// Image_Tips directly.
		GameObject autoSecond = Hidden(Child(ui, "Tip_AutoUseHero_2"));
		GameObject autoThird = Hidden(Child(ui, "Tip_AutoUseHero_3"));
		Label(autoSecond, "Image_Tips/Text", "获得60颗星，免费解锁弓箭手");
		Label(autoThird, "Image_Tips/Text", "获得100颗星，免费解锁魔法师");

		// Login: logos, then the Start button.
		UILogin uiLogin = Add<UILogin>(login);
		UILogoControl logo = Add<UILogoControl>(loginRoot);
		Add<Animator>(loginRoot);
		logo.m_ShowLogo = true;
		logo.m_IsDelayShow = true;
		logo.m_Logos = new List<GameObject>();
		// Two logos, Logo_1 and Logo_2, go under a hidden Logo object. Each logo starts hidden,
		// and clicking either one calls logo.OnClick.
		for (int i = 1; i <= 2; i++)
		{
			GameObject l = Hidden(Label(Hidden(Child(loginRoot, "Logo")), "Logo_" + i, "LOGO " + i).gameObject);
			Add<Button>(l).onClick.AddListener(() => logo.OnClick());
			logo.m_Logos.Add(l);
		}
		uiLogin.m_Button = Btn(loginRoot, "Button/Button_Start", () => uiLogin.StartOnClick());
		uiLogin.m_Cloud = Hidden(Child(canvas, "Cloud"));
		// Make runs after the fields above are set by hand, so its shared-field copy leaves them
		// alone.
		Make<UILogin>(login);

		// Stage select: the level-button template it clones, the arrows, the hero panel.
		UIStageSelect stageSelect = Add<UIStageSelect>(stage);
		stageSelect.m_Content = Child(stageRoot, "Content");
		// The first page's position (UIStageSelect.pagePoints[0]).
		stageSelect.m_Content.transform.localPosition = new Vector3(14043f, 0f, 0f);
		// The grid layout is added but left disabled.
		Add<GridLayoutGroup>(stageSelect.m_Content).enabled = false;
		// The level button template hangs off the stage screen, not its root, and stays hidden. It
		// is filled with new, lock, clear and star labels for clones to inherit.
		stageSelect.m_Button = Hidden(Child(stage, "Button_Level"));
		Label(stageSelect.m_Button, "Text", "");
		Add<Button>(stageSelect.m_Button);
		UIButtonControl level = Fill(Add<UIButtonControl>(stageSelect.m_Button));
		Label(level.m_NewLevel, "Text", "new");
		Label(level.m_LockLevel, "Text", "lock");
		Label(Hidden(level.m_ClearLevel), "Text", "clear");
		Hidden(level.m_UnlockEffect);
		foreach (GameObject star in new[] { level.m_Star1, level.m_Star2, level.m_Star3 })
			Label(star, "Text", "*");
		stageSelect.Button_arrow = Child(stageRoot, "Button_arrow");
		// Child 0 is the arrow to the next page, child 1 the arrow back (UIStageSelect.ShowBtnArrow).
		Btn(stageSelect.Button_arrow, "Right", () => stageSelect.BtnRolling(true));
		Btn(stageSelect.Button_arrow, "Left", () => stageSelect.BtnRolling(false));
		stageSelect.m_ButtonHero = stageHero;
		stageSelect.m_LockSecond = Shared("m_StageSelectSecondHeroLock");
		stageSelect.m_LockThird = Shared("m_StageSelectThirdHeroLock");
		stageSelect.m_TipAutoArcher = autoSecond;
		stageSelect.m_TipAutoWizard = autoThird;
		// Refresh the buttons after the shop's 3 s unlock delay.
		stageSelect.m_FreshUnlockDelayTime = 3.5f;
		Add<UISelectNewLevel>(stageRoot).m_UIStageSelect = stageSelect;
		Btn(stageRoot, "Button_Update", () => stageSelect.StrengthenAbilitOnClick());
		Btn(stageRoot, "Button_Endless", () => stageSelect.EndlessModeOnClick());
		Btn(stageRoot, "Button_Shop", () => stageSelect.GoldHouseOnClick());
		// stageHero is "root/Button_Hero/root", so its parent is Button_Hero. The hero-load script
		// goes there and stays active while the picker is hidden.
		UIButtonHeroLoad heroLoad = Make<UIButtonHeroLoad>(stageHero.transform.parent.gameObject);
		Label(heroLoad.m_Star1, "Text", "* 过关");
		Label(heroLoad.m_Star2, "Text", "* 目标1");
		Label(heroLoad.m_Star3, "Text", "* 目标2");
		// Each hero button's select event loads that hero's number, from 1 to 3, into the stage
		// hero info.
		stageSelect.m_Button_Sword = Hero(stageHero, 1, n => heroLoad.LoadHeroInfo(n));
		stageSelect.m_Button_Archer = Hero(stageHero, 2, n => heroLoad.LoadHeroInfo(n));
		stageSelect.m_Button_Wizard = Hero(stageHero, 3, n => heroLoad.LoadHeroInfo(n));

		// Endless mode and its hero panel.
		UIEndlessMode endlessMode = Add<UIEndlessMode>(endless);
		UIButtonEndlessHeroLoad endlessLoad = Add<UIButtonEndlessHeroLoad>(endlessHero.transform.parent.gameObject);
		// The endless screen and its hero-load script get the same picker and the same three
		// buttons, all assigned in chained statements.
		endlessMode.m_ButtonHero = endlessLoad.m_ButtonHero = endlessHero;
		endlessMode.m_Button_Sword = endlessLoad.m_Button_Sword = Hero(endlessHero, 1, n => endlessLoad.LoadHeroInfo(n));
		endlessMode.m_Button_Archer = endlessLoad.m_Button_Archer = Hero(endlessHero, 2, n => endlessLoad.LoadHeroInfo(n));
		endlessMode.m_Button_Wizard = endlessLoad.m_Button_Wizard = Hero(endlessHero, 3, n => endlessLoad.LoadHeroInfo(n));
		Btn(endless, "root/Button_Start", () => endlessMode.SelectedHero());
		// Make runs for both scripts only after their fields are set, and picks up the shared
		// gold, lock and info entries.
		Make<UIEndlessMode>(endless);
		Make<UIButtonEndlessHeroLoad>(endlessLoad.gameObject);

		// Shop: the coin labels hold the pack sizes Pay's item names give, the hero labels their prices.
		UIShop uiShop = Add<UIShop>(shop);
		uiShop.m_TextCoin = Label(shopMid, "Coin_1/Text_Coin", "10000");
		uiShop.m_TextCoin_2 = Label(shopMid, "Coin_2/Text_Coin", "200000");
		uiShop.m_TextBuySecondHero = Label(shopMid, "Hero_2/Text_Price", "50000");
		uiShop.m_TextBuyThireHero = Label(shopMid, "Hero_3/Text_Price", "100000");
		Btn(shopMid, "Coin_1", () => uiShop.AddCoin());
		Btn(shopMid, "Coin_2", () => uiShop.AddCoin_2());
		Btn(shopMid, "BuySkillTime", () => uiShop.SuperSkill());
		Btn(shopMid, "Hero_2", () => uiShop.TipSecondHero());
		Btn(shopMid, "Hero_3", () => uiShop.TipThirdHero());
		uiShop.m_UnlockAllLevel = Btn(shopMid, "AllLevel", () => uiShop.UnlockAllLevelTip()).gameObject;
		// These are the lock objects HeroPanel made, so buying a hero in the shop can reach the
		// locks on both pickers.
		uiShop.m_LockSecondStage = Shared("m_StageSelectSecondHeroLock");
		uiShop.m_LockThirdStage = Shared("m_StageSelectThirdHeroLock");
		uiShop.m_LockSecondEndless = Shared("m_EndlessSecondHeroLock");
		uiShop.m_LockThirdEendless = Shared("m_EndlessThirdHeroLock");
		Make<UIShop>(shop);

		// Hero upgrade: the three hero panels the script finds by path, the buy buttons of the locked ones.
		UIUpdate upgrade = Add<UIUpdate>(update);
		string[] panels = { "SwordUpdate", "ArcherUpdate", "WizadUpdate" };
		for (int i = 0; i < 3; i++)
		{
			// n is a fresh copy for each pass. The lambdas below capture it, while the for
			// variable i is shared by all passes and would end at 3.
			int n = i + 1;
			GameObject p = Child(mid, panels[i] + "/Update");
			Label(p, "Grid_Atk/Icon_Atk/AtkNumber/Text_AtkNumber", "");
			Label(p, "Grid_Atk/Button_AtkUp/UnMax/Text_GoldNumber2", "");
			Label(p, "Grid_Healthy/Icon_Healthy/HealthyNumber/Text_HealthyNumber", "");
			Label(p, "Grid_Healthy/Button_HealthyUp/UnMax/Text_GoldNumber1", "");
			Btn(p, "Grid_Atk/Button_AtkUp", () => upgrade.HeroAtkUp(n));
			Btn(p, "Grid_Healthy/Button_HealthyUp", () => upgrade.HeroHpUp(n));
		}
		// The Archer and Wizard upgrade panels start hidden. Their buy buttons open the same shop
		// tips as the shop's hero buttons.
		upgrade.m_UpdateSecondHero = Hidden(Child(mid, "ArcherUpdate"));
		upgrade.m_UpdateThirdHero = Hidden(Child(mid, "WizadUpdate"));
		upgrade.m_UpdateSecondBuyBtn = Btn(mid, "Button_BuyArcher", () => uiShop.TipSecondHero()).gameObject;
		upgrade.m_UpdateThirdBuyBtn = Btn(mid, "Button_BuyWizard", () => uiShop.TipThirdHero()).gameObject;
		Btn(mid, "Base/Button_BaseUp", () => upgrade.BaseHpUp());
		upgrade.m_BaseHpUpGold = Label(mid, "Base/Button_BaseUp/Text_Gold", "");
		Make<UIUpdate>(update);

		// Prize wheel.
		UIHappyWheel happy = Add<UIHappyWheel>(wheel);
		// Set by hand from the shared entry, so Make's copy skips this field because it is no
		// longer null.
		happy.m_CurrentGold = (Text)s_Shared["m_HappyCurrentGold"];
		happy.m_HappyWheelButtons = Child(wheelRoot, "Buttons").transform;
		// The free button and the paid button both call ClickToRotate.
		Btn(wheelRoot, "Buttons/btn_free", () => happy.ClickToRotate());
		Btn(wheelRoot, "Buttons/btn_pay", () => happy.ClickToRotate());
		Btn(wheelRoot, "Button_Back", () => happy.ReturnUI());
		happy.m_LotteryTips = Hidden(Child(wheelRoot, "LotteryTips")).transform;
		Label(happy.m_LotteryTips.gameObject, "Image_Tips/Text_exit", "");
		Btn(happy.m_LotteryTips.gameObject, "Image_Tips/Image_ok", () => happy.HideTipAward());
		happy.m_CzTips = Hidden(Child(wheelRoot, "CzTips")).transform;
		Label(happy.m_CzTips.gameObject, "Image_Tips/Text", "金币不足3000");
		Btn(happy.m_CzTips.gameObject, "Image_Tips/Image_ok", () => happy.NoCoin());
		happy.m_Effect = Hidden(Child(wheelRoot, "Effect"));
		happy.m_LargeAwardEffect = Hidden(Child(wheelRoot, "LargeAwardEffect"));
		happy.m_RotateTimed = 5f;
		Make<UIHappyWheel>(wheel);
		// The wheel is opened from the stage select root, so this button needs happy to exist
		// first.
		Btn(stageRoot, "Button_Wheel", () => happy.ShowUIHappyWheel());
		Make<UIHappyNews>(Child(wheelRoot, "HappyNews"));

		// Tip scripts and their buttons.
		Tip_OpenStage_1 t1 = Make<Tip_OpenStage_1>(tipStage1.transform.parent.gameObject);
		Btn(tipStage1, "Image_Tips/Image_ok", () => t1.HideTips());
		Tip_OpenStage_2 t2 = Make<Tip_OpenStage_2>(coinLess.transform.parent.gameObject);
		Btn(coinLess, "Image_Tips/Image_ok", () => t2.HideTips());
		Tips tips = Make<Tips>(exit.transform.parent.gameObject);
		Btn(exit, "Image_Tips/Image_ok", () => tips.ExitGame());
		Btn(exit, "Image_Tips/Image_cancel", () => tips.HideTips());
		Tip_99skills t99 = Make<Tip_99skills>(skills99.transform.parent.gameObject);
		Btn(skills99, "Image_Tips/Image_ok", () => t99.HideTips());
		Tip_UnlockNextLevel tNext = Make<Tip_UnlockNextLevel>(nextLevel.transform.parent.gameObject);
		// OK first unlocks through the shop, then hides the tip, then lets stage select show the
		// new level.
		Btn(nextLevel, "Image_Tips/Image_ok", () => { uiShop.UnlockNextLevel(); tNext.HideTips(); stageSelect.GoNewLevelUnlock(); });
		Btn(nextLevel, "Image_Tips/Image_cancel", () => tNext.HideTips());
		Tip_UnlockAllLevel tAll = Make<Tip_UnlockAllLevel>(allLevel.transform.parent.gameObject);
		Btn(allLevel, "Image_Tips/Image_ok", () => tAll.HideTips());
		Tip_BuySecondHero tSecond = Make<Tip_BuySecondHero>(buySecond.transform.parent.gameObject);
		// After buying, the upgrade screen shows the new hero's panel, as in the Third, Archer and
		// Wizard branches below.
		Btn(buySecond, "Image_Tips/Image_ok", () => { uiShop.SecondHero(); tSecond.HideTips(); upgrade.ShowUpdateSecondHero(); });
		Btn(buySecond, "Image_Tips/Image_cancel", () => tSecond.HideTips());
		Tip_BuyThirdHero tThird = Make<Tip_BuyThirdHero>(buyThird.transform.parent.gameObject);
		Btn(buyThird, "Image_Tips/Image_ok", () => { uiShop.ThirdHero(); tThird.HideTips(); upgrade.ShowUpdateThirdHero(); });
		Btn(buyThird, "Image_Tips/Image_cancel", () => tThird.HideTips());
		Tip_BuyArcherNow tArcher = Make<Tip_BuyArcherNow>(archerNow.transform.parent.gameObject);
		Btn(archerNow, "Image_Tips/Image_ok", () => { uiShop.TipSecondHero(); tArcher.HideTips(); });
		Btn(archerNow, "Image_Tips/Image_cancel", () => tArcher.HideTips());
		Tip_BuyWizardNow tWizard = Make<Tip_BuyWizardNow>(wizardNow.transform.parent.gameObject);
		Btn(wizardNow, "Image_Tips/Image_ok", () => { uiShop.TipThirdHero(); tWizard.HideTips(); });
		Btn(wizardNow, "Image_Tips/Image_cancel", () => tWizard.HideTips());
		Tip_SDK tSdk = Make<Tip_SDK>(sdk.transform.parent.gameObject);
		Btn(sdk, "Image_Tips/Image_ok", () => tSdk.HideTips());
		Tip_FirstShow tFirst = Make<Tip_FirstShow>(firstShow.transform.parent.gameObject);
		Btn(firstShow, "Image_Tips/Image_ok", () => tFirst.HideTips());
		// Tip_AutoUseHero_2 gets no tip script; its OK buys the hero through the shop and then
		// hides the whole object.
		Btn(autoSecond, "Image_Tips/Image_ok", () => { uiShop.SecondHero(); autoSecond.SetActive(false); });
		Tip_AutoUseHero_3 tAuto3 = Make<Tip_AutoUseHero_3>(autoThird);
		Btn(autoThird, "Image_Tips/Image_ok", () => tAuto3.HideTips());

		// m_UI gets the screens in the order of names, with Login at index 0.
		control.m_UI = screens;
		control.m_UILogin = loginRoot;
		control.m_Tip1 = tipStage1;
		control.m_Tip2 = coinLess;
		control.m_Tip3 = exit;
		control.m_TipBuyStage = nextLevel;
		control.m_TipBuyAllStage = allLevel;
		control.m_TipBuyWizard = buyThird;
		control.m_TipBuyArcher = buySecond;
		control.m_TipSDK = sdk;
		control.m_TipShowFirst = firstShow;
		control.m_TipSecond = archerNow;
		control.m_TipThird = wizardNow;
		control.m_TipAutoSecond = autoSecond;
		control.m_TipAutoThird = autoThird;
		// Make on UIControl runs last, after every shared entry and every tip field has been set.
		Make<UIControl>(ui);

		Add<UIMouse>(canvas, "UIMouse").m_MoveTime = 0.2f;
		BuildLoading(canvas);
		Activate();
	}

	// The loading screen each scene holds: root (hidden) with the tips, the hero pictures and the bar.
	public static UILoding BuildLoading(GameObject canvas)
	{
		UILoding loading = Add<UILoding>(canvas, "UILoding");
		GameObject root = Hidden(Child(loading.gameObject, "root"));
		string[] lines = { "提示：按确定键跳过对话", "提示：完成目标可获得星星", "提示：金币可以升级英雄" };
		for (int i = 0; i < lines.Length; i++)
			Hidden(Label(root, "LoadingTips/Tip_" + (i + 1), lines[i]).gameObject);
		loading.m_Hero1 = Hidden(Label(root, "Hero_1", "剑士").gameObject);
		loading.m_Hero2 = Hidden(Label(root, "Hero_2", "弓箭手").gameObject);
		loading.m_Hero3 = Hidden(Label(root, "Hero_3", "魔法师").gameObject);
		loading.m_LodingSlider = Add<Slider>(root, "Slider");
		return loading;
	}
}
