/*
 * Drives the upgrade screen for three hero slots and the princess's base health. It reads saved
 * levels and coins from GameData, looks up stats and prices in the HeroValue and PrincessValue
 * tables, and writes them into Text labels. HeroAtkUp, HeroHpUp and BaseHpUp pay through StageUp,
 * save the new level, report the spend to Umeng.GA.Use and redraw through LoadHeroInfo. The hero
 * stat and price label fields are shared: BySelectedHeroChange repoints them at one hero's panel
 * on every load, so writes land on whichever hero was loaded last. A stat shows its max marker
 * once its saved level equals its table's length.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Levels are 1-based: princess level n reads table entry n-1, and a level equal to the table's
/// count is shown as Max.
/// </summary>
public class UIUpdate : MonoBehaviour {

    public Text m_CurrentHeroAtkLevel;//当前英雄攻击等级
    public Text m_CurrentHeroAtk;//当前英雄攻击力
    public Text m_AtkUpGold;//攻击力升级需要的金币数
    public Text m_CurrentHeroHpLevel;//当前英雄生命等级
    public Text m_CurrentHeroHp;//当前英雄生命值
    public Text m_HpUpGold;//生命值升级需要的金币数
    public Text m_BaseHpLevel;//当前城堡生命值等级
    public Text m_BaseHp;//当前城堡生命值
    public Text m_BaseHpUpGold;//城堡生命值升级需要的金币
    /// <summary>
    /// The five gold labels on different screens all get the same LoadCoin value each time
    /// LoadHeroInfo runs.
    /// </summary>
    public Text m_CurrentGold;//金币数量
    public Text m_RollCurrentGold;//金币数量
    public Text m_ChallengeCurrentGold;//金币数量
    public Text m_ShopCurrentGold;//金币数量
    public Text m_HappyCurrentGold;//金币数量

    /// <summary>
    /// Start sets these to the number of entries in each hero's table. One value caps both attack
    /// and health of that hero, and a saved level equal to it counts as maxed.
    /// </summary>
    private int maxLevel1;//英雄1—攻击 和 生命 的最大等级
    private int maxLevel2;//英雄2—攻击 和 生命 的最大等级
    private int maxLevel3;//英雄3—攻击 和 生命 的最大等级
    private int baseMaxLevel;//公主最大等级

    /// <summary>
    /// Each max marker is a trio. Once the stat reaches its cap, the Obj is shown and the FontHid
    /// and IconHid objects are hidden; ResetLevel reverses this.
    /// </summary>
    public GameObject m_MaxHpObj;//英雄血量已达到最大等级
    public GameObject m_MaxHpFontHid;
    public GameObject m_MaxHpIconHid;

    public GameObject m_SecondMaxHpObj;//英雄二血量已达到最大等级
    public GameObject m_SecondMaxHpFontHid;
    public GameObject m_SecondMaxHpIconHid;

    public GameObject m_ThirdMaxHpObj;//英雄三血量已达到最大等级
    public GameObject m_ThirdMaxHpFontHid;
    public GameObject m_ThirdMaxHpIconHid;

    public GameObject m_MaxAtkObj;//英雄攻击力已达到最大等级
    public GameObject m_MaxAtkFontHid;
    public GameObject m_MaxAtkIconHid;

    public GameObject m_SecondMaxAtkObj;//英雄二攻击力已达到最大等级
    public GameObject m_SecondMaxAtkFontHid;
    public GameObject m_SecondMaxAtkIconHid;

    public GameObject m_ThirdMaxAtkObj;//英雄三攻击力已达到最大等级
    public GameObject m_ThirdMaxAtkFontHid;
    public GameObject m_ThirdMaxAtkIconHid;

    public GameObject m_MaxBaseHpObj;//公主血量已达到最大等级
    public GameObject m_MaxBaseFontHid;
    public GameObject m_MaxBaseIconHid;

    /// <summary>
    /// Lock and unlock pieces for heroes two and three. The ShowUpdate methods activate the hero
    /// panel and hide the lock image, buy button and lock background.
    /// </summary>
    public GameObject m_UpdateSecondHero;
    public Image m_ImageSecondHeroHeadLock;
    public GameObject m_UpdateThirdHero;
    public Image m_ImageThirdHeroHeadLock;
    public GameObject m_UpdateSecondBuyBtn;
    public GameObject m_UpdateThirdBuyBtn;
    public GameObject m_UpdateSecondLockBG;
    public GameObject m_UpdateThirdLockBG;

    //升级时 英雄头像图标闪烁的粒子
    public GameObject m_SwordIconUpEffect;
    public GameObject m_ArcherIconUpEffect;
    public GameObject m_WizadIconUpEffect;

    void Start()
    {
        // Registers ReturnUI with UIControl as this screen's callback.
        UIControl.m_Instance.AddUI(UIName.m_Update, ReturnUI);
        maxLevel1 = HeroValue.m_Instance.arryHero_1.Count;
        maxLevel2 = HeroValue.m_Instance.arryHero_2.Count;
        maxLevel3 = HeroValue.m_Instance.arryHero_3.Count;
        baseMaxLevel = PrincessValue.Instance.princess.Count;

        // ChangeAll fills the labels after a short delay, while the max markers below are set
        // right away in this frame.
        StartCoroutine(ChangeAll());

        // Example: a hero-one table with 10 entries gives maxLevel1 = 10, so a saved health level
        // of 10 shows the marker and any lower level keeps the default layout.
        if (GameData.LoadHeroHpLevel(1) == maxLevel1)
        {
            m_MaxHpObj.SetActive(true);
            m_MaxHpFontHid.SetActive(false);
            m_MaxHpIconHid.SetActive(false);
        }
        if (GameData.LoadHeroAtkLevel(1) == maxLevel1)
        {
            m_MaxAtkObj.SetActive(true);
            m_MaxAtkFontHid.SetActive(false);
            m_MaxAtkIconHid.SetActive(false);
        }
        if (GameData.LoadHeroHpLevel(2) == maxLevel2)
        {
            m_SecondMaxHpObj.SetActive(true);
            m_SecondMaxHpFontHid.SetActive(false);
            m_SecondMaxHpIconHid.SetActive(false);
        }
        if (GameData.LoadHeroAtkLevel(2) == maxLevel2)
        {
            m_SecondMaxAtkObj.SetActive(true);
            m_SecondMaxAtkFontHid.SetActive(false);
            m_SecondMaxAtkIconHid.SetActive(false);
        }
        if (GameData.LoadHeroHpLevel(3) == maxLevel3)
        {
            m_ThirdMaxHpObj.SetActive(true);
            m_ThirdMaxHpFontHid.SetActive(false);
            m_ThirdMaxHpIconHid.SetActive(false);
        }
        if (GameData.LoadHeroAtkLevel(3) == maxLevel3)
        {
            m_ThirdMaxAtkObj.SetActive(true);
            m_ThirdMaxAtkFontHid.SetActive(false);
            m_ThirdMaxAtkIconHid.SetActive(false);
        }
        if (GameData.LoadBaseLevel()  == baseMaxLevel)
        {
            m_MaxBaseHpObj.SetActive(true);
            m_MaxBaseFontHid.SetActive(false);
            m_MaxBaseIconHid.SetActive(false);
        }
        // A stored value of 1 marks the hero as unlocked; any other value keeps the locked layout.
        if (GameData.LoadStageSelectShopHero(2) == 1)
        {
            ShowUpdateSecondHero();
        }
        if (GameData.LoadStageSelectShopHero(3) == 1)
        {
            ShowUpdateThirdHero();
        }
    }

    /// <summary>
    /// Back from the upgrade screen goes to stage select.
    /// </summary>
    public void ReturnUI()
    {
        UIControl.m_Instance.ShowUI(UIName.m_StageSelect, true);
        GameData.SaveUIName(UIName.m_StageSelect);
    }

    /// <summary>
    /// Repoints the four shared hero label fields at the Text components under the given hero's
    /// panel, then writes that hero's attack and health and the princess's health. A slot other
    /// than 1, 2 or 3 leaves the fields as they were. If a path does not match the hierarchy, Find
    /// returns null and the GetComponent call throws.
    /// </summary>
    void BySelectedHeroChange(int heroSlot)
    {
        if (heroSlot == 1)
        {
            m_CurrentHeroAtk = transform.Find("root/Mid/SwordUpdate/Update/Grid_Atk/Icon_Atk/AtkNumber/Text_AtkNumber").GetComponent<Text>();
            m_AtkUpGold = transform.Find("root/Mid/SwordUpdate/Update/Grid_Atk/Button_AtkUp/UnMax/Text_GoldNumber2").GetComponent<Text>();

            m_CurrentHeroHp = transform.Find("root/Mid/SwordUpdate/Update/Grid_Healthy/Icon_Healthy/HealthyNumber/Text_HealthyNumber").GetComponent<Text>();
            m_HpUpGold = transform.Find("root/Mid/SwordUpdate/Update/Grid_Healthy/Button_HealthyUp/UnMax/Text_GoldNumber1").GetComponent<Text>();
        }
        if (heroSlot == 2)
        {
            m_CurrentHeroAtk = transform.Find("root/Mid/ArcherUpdate/Update/Grid_Atk/Icon_Atk/AtkNumber/Text_AtkNumber").GetComponent<Text>();
            m_AtkUpGold = transform.Find("root/Mid/ArcherUpdate/Update/Grid_Atk/Button_AtkUp/UnMax/Text_GoldNumber2").GetComponent<Text>();

            m_CurrentHeroHp = transform.Find("root/Mid/ArcherUpdate/Update/Grid_Healthy/Icon_Healthy/HealthyNumber/Text_HealthyNumber").GetComponent<Text>();
            m_HpUpGold = transform.Find("root/Mid/ArcherUpdate/Update/Grid_Healthy/Button_HealthyUp/UnMax/Text_GoldNumber1").GetComponent<Text>();
        }

        if (heroSlot == 3)
        {
            m_CurrentHeroAtk = transform.Find("root/Mid/WizadUpdate/Update/Grid_Atk/Icon_Atk/AtkNumber/Text_AtkNumber").GetComponent<Text>();
            m_AtkUpGold = transform.Find("root/Mid/WizadUpdate/Update/Grid_Atk/Button_AtkUp/UnMax/Text_GoldNumber2").GetComponent<Text>();

            m_CurrentHeroHp = transform.Find("root/Mid/WizadUpdate/Update/Grid_Healthy/Icon_Healthy/HealthyNumber/Text_HealthyNumber").GetComponent<Text>();
            m_HpUpGold = transform.Find("root/Mid/WizadUpdate/Update/Grid_Healthy/Button_HealthyUp/UnMax/Text_GoldNumber1").GetComponent<Text>();
        }

        int heroAtkLevel = GameData.LoadHeroAtkLevel(heroSlot);
        int heroHpLevel = GameData.LoadHeroHpLevel(heroSlot);
        int baseHpLevel = GameData.LoadBaseLevel();


        HeroValue heroInstance = HeroValue.m_Instance;
        // Attack and health level separately. The info is built from the attack-level entry and
        // its hp is then replaced by the health-level entry's; for example, attack level 3 and
        // health level 5 show attack from level 3 and hp from level 5.
        HeroValueInfo heroInfo = new HeroValueInfo(heroInstance.GetHeroValueInfo(heroSlot,heroAtkLevel));
        heroInfo.hp = heroInstance.GetHeroValueInfo(heroSlot, heroHpLevel).hp;//找出英雄分别对应 的生命值等级和攻击值等级
        // Princess level 1 reads princess[0]; a saved level of 0 would index out of range.
        float currentBaseHp = PrincessValue.Instance.princess[baseHpLevel-1].currentMaxHpVal;//找出对应公主生命值等级

        m_CurrentHeroAtk.text = heroInfo.attack.ToString();

        m_CurrentHeroHp.text = heroInfo.hp.ToString();

        m_BaseHp.text = currentBaseHp.ToString();
    } 

    //初始化界面更新英雄和城堡数据
    IEnumerator ChangeAll()
    {
        // Waits 0.01 seconds of scaled time. The loop then loads slots 1, 2 and 3 in turn, which
        // leaves the shared label fields pointing at the third hero's panel.
        yield return new WaitForSeconds(0.01f);
        for(int i = 1; i < 4; i++)
        {
            LoadHeroInfo(i);
        }
    }

    void PlayHeroIconUpEffect(int heroSlot)
    {
        if (heroSlot == 1)
        {
            StopOrStartCoroutine("SwordIconUpEffect");
        }

        if (heroSlot == 2)
        {
            StopOrStartCoroutine("ArcherIconUpEffect");
        }

        if (heroSlot == 3)
        {
            StopOrStartCoroutine("WizadIconUpEffect");
        }
    }

    /// <summary>
    /// Stops any run started under the same method name before starting it again. A second upgrade
    /// during the effect restarts its timer, and the earlier run cannot switch the effect off
    /// early.
    /// </summary>
    void StopOrStartCoroutine(string methodName)
    {
        StopCoroutine(methodName);
        StartCoroutine(methodName);
    }

    IEnumerator SwordIconUpEffect()
    {
        m_SwordIconUpEffect.SetActive(true);
        // The sword effect stays on for one second; the archer and wizard effects below stay on
        // for five.
        yield return new WaitForSeconds(1);
        m_SwordIconUpEffect.SetActive(false);
    }

    IEnumerator ArcherIconUpEffect()
    {
        m_ArcherIconUpEffect.SetActive(true);
        yield return new WaitForSeconds(5);
        m_ArcherIconUpEffect.SetActive(false);
    }

    IEnumerator WizadIconUpEffect()
    {
        m_WizadIconUpEffect.SetActive(true);
        yield return new WaitForSeconds(5);
        m_WizadIconUpEffect.SetActive(false);
    }

    //初始化英雄数据
    void LoadHeroInfo(int heroSlot)
    {
        // This must run first: it repoints the shared price and stat fields at this hero's panel,
        // so the writes below go to that hero.
        BySelectedHeroChange(heroSlot);

        int heroAtkLevel = GameData.LoadHeroAtkLevel(heroSlot);
        int heroHpLevel = GameData.LoadHeroHpLevel(heroSlot);
        int baseHpLevel = GameData.LoadBaseLevel();
        int heroMaxLevel = heroSlot == 1 ? maxLevel1 : heroSlot == 2 ? maxLevel2 : maxLevel3;

        HeroValue heroInstance = HeroValue.m_Instance;
        float currentBaseHp = PrincessValue.Instance.princess[baseHpLevel - 1].currentMaxHpVal;//找出对应公主生命值等级

        if (heroAtkLevel < heroMaxLevel)
        {
            m_AtkUpGold.gameObject.SetActive(true);
            // The price to leave a level comes from the current level's table entry. At the cap,
            // the price label is hidden instead.
            int atkUpGold = heroInstance.GetHeroValueInfo(heroSlot, heroAtkLevel).upgradedNeedMoney;
            m_AtkUpGold.text = atkUpGold.ToString();
        }
        else
        {
            m_AtkUpGold.gameObject.SetActive(false);
        }

        if (heroHpLevel < heroMaxLevel)
        {
            m_HpUpGold.gameObject.SetActive(true);
            int hpUpGold = heroInstance.GetHeroValueInfo(heroSlot, heroHpLevel).upgradedNeedMoney;
            m_HpUpGold.text = hpUpGold.ToString();
        }
        else
        {
            m_HpUpGold.gameObject.SetActive(false);
        }

        if (baseHpLevel < baseMaxLevel)
        {
            m_BaseHpUpGold.gameObject.SetActive(true);
            // Example: princess level 2 of 5 shows the price stored in princess[1]. At level 5 the
            // price label is hidden and the level label reads Max.
            int baseUpGold = PrincessValue.Instance.princess[baseHpLevel - 1].upgradedNeedMoney;
            m_BaseHpUpGold.text = baseUpGold.ToString();
        }
        else
        {
            m_BaseHpUpGold.gameObject.SetActive(false);
        }
        m_CurrentGold.text = GameData.LoadCoin().ToString();
        m_RollCurrentGold.text = GameData.LoadCoin().ToString();
        m_ChallengeCurrentGold.text = GameData.LoadCoin().ToString();
        m_ShopCurrentGold.text = GameData.LoadCoin().ToString();
        m_HappyCurrentGold.text = GameData.LoadCoin().ToString();
        // BySelectedHeroChange never repoints the level labels, so they show the last loaded
        // hero's levels. HeroAtkUp and HeroHpUp reload their slot before reading them.
        m_CurrentHeroAtkLevel.text = (heroAtkLevel >= heroMaxLevel) ? "Max" : heroAtkLevel.ToString();
        m_CurrentHeroHpLevel.text = (heroHpLevel >= heroMaxLevel) ? "Max" : heroHpLevel.ToString();
        m_BaseHpLevel.text = (baseHpLevel >= baseMaxLevel) ? "Max" : baseHpLevel.ToString();
    }
    public void HeroAtkUp(int heroSlot)
    {
        // Reloads this slot so the level and price labels read below belong to it.
        LoadHeroInfo(heroSlot);
        //英雄攻击力等级已达到最大级
        if (m_CurrentHeroAtkLevel.text.Equals("Max"))
        {
            Debug.Log("英雄" + heroSlot + "攻击力已提升至最大等级");
        }
        //英雄攻击力 没有提升至最大级
        else
        {
            // Parses the price back from the label that LoadHeroInfo just wrote.
            int AtkGold = int.Parse(m_AtkUpGold.text);
            //付款成功
            if (StageUp(AtkGold))
            {
                // The saved level is still the old one here, so level + 1 equal to the cap means
                // this purchase reaches it; for example, level 9 with cap 10 shows the marker now.
                if (heroSlot == 1 && GameData.LoadHeroAtkLevel(1) + 1 == maxLevel1)
                {
                    m_MaxAtkObj.SetActive(true);
                    m_MaxAtkFontHid.SetActive(false);
                    m_MaxAtkIconHid.SetActive(false);
                }
                if (heroSlot == 2 && GameData.LoadHeroAtkLevel(2) + 1 == maxLevel2)
                {
                    m_SecondMaxAtkObj.SetActive(true);
                    m_SecondMaxAtkFontHid.SetActive(false);
                    m_SecondMaxAtkIconHid.SetActive(false);
                }
                if (heroSlot == 3 && GameData.LoadHeroAtkLevel(3) + 1 == maxLevel3)
                {
                    m_ThirdMaxAtkObj.SetActive(true);
                    m_ThirdMaxAtkFontHid.SetActive(false);
                    m_ThirdMaxAtkIconHid.SetActive(false);
                }              
                // The code maps event ids as follows: attack upgrades of heroes 1, 2 and 3 report
                // 5, 7 and 9; health upgrades report 6, 8 and 10; the princess reports 11.
                int i = 0;
                if (heroSlot == 1) { i = 5; }
                if (heroSlot == 2) { i = 7; }
                if (heroSlot == 3) { i = 9; }

                Umeng.GA.Use(i + string.Empty, 1, AtkGold);
                PlayHeroIconUpEffect(heroSlot);
                // The level is saved only after payment succeeds, and the reload then shows the
                // new level and its price.
                GameData.SaveHeroAtkLevel(heroSlot, GameData.LoadHeroAtkLevel(heroSlot) + 1);    
                LoadHeroInfo(heroSlot);
            }          
        }     
    }
    public void HeroHpUp(int heroSlot)
    {
        LoadHeroInfo(heroSlot);
        //英雄生命值已达到最大级
        if (m_CurrentHeroHpLevel.text.Equals("Max"))
        {
            Debug.Log("英雄" + heroSlot + "血量已提升至最大等级");
        }
        //英雄生命值 没有提升至最大级
        else
        {
            int HpGold = int.Parse(m_HpUpGold.text);
            //付款成功
            if (StageUp(HpGold))
            {
                // Unlike HeroAtkUp, this saves the level before the checks, so the comparisons use
                // the new level. All three heroes are checked, not only this slot.
                GameData.SaveHeroHpLevel(heroSlot, GameData.LoadHeroHpLevel(heroSlot) + 1);
                if (GameData.LoadHeroHpLevel(1) == maxLevel1)
                {
                    m_MaxHpObj.SetActive(true);
                    m_MaxHpFontHid.SetActive(false);
                    m_MaxHpIconHid.SetActive(false);
                }
                if (GameData.LoadHeroHpLevel(2) == maxLevel2)
                {
                    m_SecondMaxHpObj.SetActive(true);
                    m_SecondMaxHpFontHid.SetActive(false);
                    m_SecondMaxHpIconHid.SetActive(false);
                }
                if (GameData.LoadHeroHpLevel(3) == maxLevel3)
                {
                    m_ThirdMaxHpObj.SetActive(true);
                    m_ThirdMaxHpFontHid.SetActive(false);
                    m_ThirdMaxHpIconHid.SetActive(false);
                }
                int i = 0;
                if (heroSlot == 1) { i = 6; }
                if (heroSlot == 2) { i = 8; }
                if (heroSlot == 3) { i = 10; }

                Umeng.GA.Use(i + string.Empty, 1, HpGold);
                PlayHeroIconUpEffect(heroSlot);
                LoadHeroInfo(heroSlot);
            }
        }
    }
    /// <summary>
    /// Reads the princess level label as last drawn, without reloading first. The base labels are
    /// the same for every slot, so any earlier LoadHeroInfo call has kept them current.
    /// </summary>
    public void BaseHpUp()
    {
        //公主的生命值已达到最大级
        if (m_BaseHpLevel.text.Equals("Max"))
        {
            Debug.Log("城堡血量已提升至最大等级");
        }
        else
        {
            int HpGold = int.Parse(m_BaseHpUpGold.text);
            if (StageUp(HpGold))
            {
                GameData.SaveBaseLevel(GameData.LoadBaseLevel() + 1);
                if (GameData.LoadBaseLevel()  == baseMaxLevel)
                {
                    m_MaxBaseHpObj.SetActive(true);
                    m_MaxBaseFontHid.SetActive(false);
                    m_MaxBaseIconHid.SetActive(false);
                }
                Umeng.GA.Use("11", 1, HpGold);
                // Loads slot 1 to redraw the princess and coin labels, which also repoints the
                // shared hero fields at hero one.
                LoadHeroInfo(1);
            }
        }      
    }
    /// <summary>
    /// Pays from saved coins. If coins minus price is at least zero, it plays a sound, saves the
    /// remainder and returns true; otherwise it leaves coins unchanged, plays the other sound,
    /// shows a tip and returns false. For example, 300 coins and price 200 saves 100, while price
    /// 400 gives -100 and fails.
    /// </summary>
    bool StageUp(int pay)
    {
        int value = GameData.LoadCoin() - pay;
        if (value>=0)
        {
            SoundManager.Instance.PlayingSound("SE_Key_1004");
            GameData.SaveCoin(value);
            return true;
        }
        else
        {
            SoundManager.Instance.PlayingSound("SE_Key_1005");
            Tip_OpenStage_2.instance.ShowTips();//弹窗提示
            return false;
        }
    }
    public void ShowUpdateSecondHero()
    {
        // Does nothing unless the stored flag for hero two is 1, so the lock stays in place for a
        // locked hero.
        if (GameData.LoadStageSelectShopHero(2) == 1)
        {
            m_UpdateSecondHero.SetActive(true);
            m_ImageSecondHeroHeadLock.gameObject.SetActive(false);
            m_UpdateSecondBuyBtn.SetActive(false);
            m_UpdateSecondLockBG.SetActive(false);
        }
    }
    public void ShowUpdateThirdHero()
    {
        if (GameData.LoadStageSelectShopHero(3) == 1)
        {
            m_UpdateThirdHero.SetActive(true);
            m_ImageThirdHeroHeadLock.gameObject.SetActive(false);
            m_UpdateThirdBuyBtn.SetActive(false);
            m_UpdateThirdLockBG.SetActive(false);
        }
    }
    /// <summary>
    /// Sets every hero's attack and health level and the princess level back to 1 and saves a fixed
    /// coin amount. It restores the default layout of hero one's and the princess's max markers,
    /// then reloads the labels through ChangeAll.
    /// </summary>
    private void ResetLevel()
    {
        for (int i = 1; i < 4; i++)
        {
            GameData.SaveHeroAtkLevel(i, 1);
            GameData.SaveHeroHpLevel(i, 1);
        } 
        GameData.SaveBaseLevel(1);
        GameData.SaveCoin(500000);

        m_MaxAtkObj.SetActive(false);
        m_MaxAtkFontHid.SetActive(true);
        m_MaxAtkIconHid.SetActive(true);
        m_MaxHpObj.SetActive(false);
        m_MaxHpFontHid.SetActive(true);
        m_MaxHpIconHid.SetActive(true);
        m_MaxBaseHpObj.SetActive(false);
        m_MaxBaseFontHid.SetActive(true);
        m_MaxBaseIconHid.SetActive(true);
        StartCoroutine(ChangeAll());      
    }
}
