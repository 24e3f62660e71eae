/*
 * Runs the shop panel. Buttons start coin or skill purchases through Pay, whose success callbacks
 * are registered in Awake and add to the saved totals. Heroes and the next stage are bought with
 * coins held in GameData. Coin amounts and hero prices are read back from the integers shown in
 * the Text labels, so those labels must hold plain numbers. Each change to the coin total is
 * followed by ShowCoin, which rewrites the five gold labels.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIShop : MonoBehaviour 
{
    /// <summary>
    /// Key under which Start registers this panel and its ReturnUI handler with UIControl.
    /// </summary>
    private string UI;
    /// <summary>
    /// Coins removed by InvokeUnlockNextLevel for each stage it unlocks. It has the same default as
    /// ButtonToGOLD in UIStageSelect, which decides whether the unlock tip is offered at all.
    /// </summary>
    public int BuyNextLevelCoin = 5000;
	public Text m_TextAddCoin;
	public Text m_TextSuperSkill;
	public Text m_TextAllLevel;
    public Text m_TextCoin;
    public Text m_TextCoin_2;
    public Text m_TextBuySecondHero;
    public Text m_TextBuyThireHero;
    /// <summary>
    /// Star totals that make the second and third hero free in SecondHero and ThirdHero. They match
    /// the 60 and 100 thresholds that GetStarCount in UIStageSelect uses for its automatic hero
    /// tips.
    /// </summary>
    private int m_iStarCountAsk = 60;

    private int m_iStarCountAsk_2 = 100;
    private Text m_TextSuperSkillMath;
    /// <summary>
    /// Highest stage number found by GetMaxLevel. It starts at 0 and, being a field, only ever
    /// grows.
    /// </summary>
    private int maxlevel;
    public Text m_CurrentGold;
    public Text m_RollCurrentGold;
    public Text m_ChallengeCurrentGold;
    public Text m_ShopCurrentGold;
    public Text m_HappyCurrentGold;
    public GameObject m_UnlockAllLevel;
    public GameObject m_LockSecondStage;
    public GameObject m_LockThirdStage;
    public GameObject m_LockSecondEndless;
    public GameObject m_LockThirdEendless;
    public float m_UnclockDelayTime = 3f;

    public void Awake()
    {
		// Each success callback is private and reached only through these Pay hooks.
		// SuccessSuperSkill writes to m_TextSuperSkillMath, which stays null until Start finds it.
		Pay.SmallCoinAct = new System.Action(SuccessAddCoin);
		Pay.BigCoinAct = new System.Action(SuccessAddCoin_2);
		Pay.SuperSkillAct = new System.Action(SuccessSuperSkill);

    }

	void Start()
    {
        UI = UIName.m_Shop;
        UIControl.m_Instance.AddUI(UI, ReturnUI);
        if (GameData.LoadUnlockAllLevel() == 1)
        {
            m_UnlockAllLevel.GetComponent<Button>().interactable = false;
        }

        // The counter label is found by its path under this object, so renaming any object on that
        // path breaks the lookup.
        m_TextSuperSkillMath = this.transform.Find("root/Mid/BuySkillTime/Image_gold/Text_usenumber").GetComponent<Text>();
        m_TextSuperSkillMath.text = "x" + GameData.LoadSuperSkillCount();
    }

	public void ReturnUI()
    {
        Tips.S_Instance.ShowTips();
    }

	public void AddCoin()
	{
        Pay.BuyCoin_1();
	}

	private void SuccessAddCoin(){
        // The credited amount is whatever integer the price label shows: a label reading 500 adds
        // 500 coins. int.Parse throws on non-numeric text.
        int m_Coin = int.Parse(m_TextCoin.text);
		GameData.SaveCoin(GameData.LoadCoin() + m_Coin);
        SoundManager.Instance.PlayingSound("SE_Ui_1004");
		ShowCoin();
	}

	public void AddCoin_2()
	{
        Pay.BuyCoin_10();
	}
	
	private void SuccessAddCoin_2(){
        int m_Coin = int.Parse(m_TextCoin_2.text);
		GameData.SaveCoin(GameData.LoadCoin() + m_Coin);
        SoundManager.Instance.PlayingSound("SE_Ui_1004");
		ShowCoin();
	}

    public void UnlockNextLevel()
    {
        // Invoke finds the method by name, so renaming InvokeUnlockNextLevel silently stops the
        // unlock. Coins are taken only when the delay has passed.
        Invoke("InvokeUnlockNextLevel", m_UnclockDelayTime);
    }

    public void InvokeUnlockNextLevel()
    {
        Umeng.GA.Use("2",1, 5000);
        // Trace with go-stage 7: stage becomes 7 and, when the reload matches, go-stage becomes 8.
        // If the maximum level is at least 8, stage then becomes 8.
        GameData.SaveStage(GameData.LoadGoStage());
        if (GameData.LoadGoStage() == GameData.LoadStage())
        {
            GameData.SaveGoStage(GameData.LoadStage() + 1);
        }
        GetMaxLevel();
        if (GameData.LoadStage() + 1 <= maxlevel && GameData.LoadStage() + 1 <= GameData.LoadGoStage())
        {
            GameData.SaveStage(GameData.LoadStage() + 1);
        }
        GameData.SaveCoin(GameData.LoadCoin() - BuyNextLevelCoin);
        ShowCoin();
    }

    public void UnlockAllLevelTip()
    {
        Tip_UnlockAllLevel.instance.ShowTips();
    }

	public void SuperSkill()
	{
        Pay.BuySuperSkill();
	}

	private void SuccessSuperSkill(){
        // At 89 or below, adding 10 keeps the count at 99 or less. From 90 upward nothing is added
        // and a tip is shown instead.
        if (GameData.LoadSuperSkillCount() <= 89)
        {
            GameData.SaveSuperSkillCount(GameData.LoadSuperSkillCount() + 10);
            m_TextSuperSkillMath.text = "x" + GameData.LoadSuperSkillCount();
        }
        else
        {
            Tip_99skills.Instance.ShowTips();
        }
	}

    /// <summary>
    /// 购买免费英雄弓箭手
    /// </summary>
    public void SecondHero()
    {
        int i = int.Parse(m_TextBuySecondHero.text);
        // Enough stars unlock the archer without charging coins. Only the coin path hides the lock
        // overlays and refreshes the gold labels.
        if (GameData.LoadStarSumCount() >= m_iStarCountAsk)
        {
            GameData.SaveRestart(1);
            // The archer button in UIStageSelect.SelectedHero checks this flag for hero 2 before
            // starting a stage.
            GameData.SaveStageSelectShopHero(2, 1);
            GameData.SaveEndlessShopHero(2, 1);
        }
        else
        {
            if (GameData.LoadCoin() >= i)
            {
                Umeng.GA.Use("3", 1, i);
                GameData.SaveRestart(1);
                GameData.SaveStageSelectShopHero(2, 1);
                GameData.SaveEndlessShopHero(2, 1);
                m_LockSecondStage.SetActive(false);
                m_LockSecondEndless.SetActive(false);
                GameData.SaveCoin(GameData.LoadCoin() - i);
                ShowCoin();
            }
        }
    }

    public void TipSecondHero()
    {
        int i = int.Parse(m_TextBuySecondHero.text);
        // Uses the same two conditions as SecondHero, so the confirming tip appears exactly when
        // SecondHero would succeed.
        if (GameData.LoadCoin() >= i || GameData.LoadStarSumCount() >= m_iStarCountAsk)
        {
            Tip_BuySecondHero.instance.ShowTips();
        }
        else
        {
            Tip_OpenStage_2.instance.ShowTips();
        }
    }

    /// <summary>
    /// 购买魔法师
    /// </summary>
    public void ThirdHero()
    {
        int i = int.Parse(m_TextBuyThireHero.text);

        // Same flow as SecondHero, with hero 3, the 100-star threshold and the third pair of lock
        // overlays.
        if (GameData.LoadStarSumCount() >= m_iStarCountAsk_2)
        {
            GameData.SaveRestart(1);
            GameData.SaveStageSelectShopHero(3, 1);
            GameData.SaveEndlessShopHero(3, 1);
        }
        else
        {
            if (GameData.LoadCoin() >= i)
            {
                Umeng.GA.Use("4", 1, i);
                GameData.SaveRestart(1);
                GameData.SaveStageSelectShopHero(3, 1);
                GameData.SaveEndlessShopHero(3, 1);
                m_LockThirdStage.SetActive(false);
                m_LockThirdEendless.SetActive(false);
                GameData.SaveCoin(GameData.LoadCoin() - i);
                ShowCoin();
            }
        }
    }

    public void TipThirdHero()
    {
        int i = int.Parse(m_TextBuyThireHero.text);
        if (GameData.LoadCoin() >= i || GameData.LoadStarSumCount() >= m_iStarCountAsk_2)
        {
            Tip_BuyThirdHero.instance.ShowTips();
        }
        else
        {
            Tip_OpenStage_2.instance.ShowTips();
        }
    }

	#region 存取金币方法，关卡和波次数计算
    private void GetMaxLevel()
    {
        // Scans every configured entry, but because maxlevel is never reset, a later call can
        // never lower it.
        for (int i = 0; i < ScreenConfig.s_instance.screenLevel.Count; i ++)
        {
            if (ScreenConfig.s_instance.screenLevel[i].m_level > maxlevel)
            {
                maxlevel = ScreenConfig.s_instance.screenLevel[i].m_level;
            }
        }
    }

    private void ShowCoin()
    {
        // Every gold label across the panels gets the same current total.
        m_CurrentGold.text = GameData.LoadCoin() + "";
        m_RollCurrentGold.text = GameData.LoadCoin() + "";
        m_ChallengeCurrentGold.text = GameData.LoadCoin() + "";
        m_ShopCurrentGold.text = GameData.LoadCoin() + "";
        m_HappyCurrentGold.text = GameData.LoadCoin() + "";
    }
    #endregion
}
