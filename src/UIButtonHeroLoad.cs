/*
 * Drives the stage-select hero picker together with the star panel for a stage. The hero half
 * mirrors the endless picker: purchased heroes are revealed on enable, and attack and HP come from
 * the saved upgrade levels. On the stage half, ExStar reads the stage's star conditions from
 * StageStar and the saved star string from GameData. It writes up to two condition texts and turns
 * star icons on. ExFirstStar picks the first star from the level button's new or locked markers.
 * Start calls Inti at once and fills the panel for the saved stage 0.11 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIButtonHeroLoad : MonoBehaviour
{
    public GameObject m_Star1;	
    public GameObject m_Star2;	
    public GameObject m_Star3;	
    public Text m_TextAtk;	
    public Text m_TextHp;	
    public Text m_Text1;	
    public Text m_Text2;	
    public Text m_Text3;	
    /// <summary>
    /// Assigned in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static UIButtonHeroLoad m_Instance;

    public GameObject m_StageSelectFirstHero;
    public GameObject m_StageSelectSecondHeroLock;
    public GameObject m_StageSelectThirdHeroLock;
    public GameObject m_StageSelectSecondHero;
    public GameObject m_StageSelectThirdHero;
    private GameObject m_Sword, m_Archer, m_Wizard;
    public GameObject m_HeroUI1;
    public GameObject m_HeroUI2;
    public GameObject m_HeroUI3;
    /// <summary>
    /// m_CurStage is the stage read from GameData when the delayed fill runs. m_MaxStage starts at
    /// 0 and is raised by GetMaxLevel.
    /// </summary>
    private int m_CurStage;
    private int m_MaxStage;

    void Awake()
    {
        m_Instance = this;
        m_StageSelectSecondHero.GetComponent<Button>().interactable = true;
        m_StageSelectThirdHero.GetComponent<Button>().interactable = true;
    }
    void Start()
    {
        // Invoke looks the method up by name, so renaming ReadTextWhenSelectLevel silently stops
        // this call.
        Invoke("ReadTextWhenSelectLevel",0.11f);
        Inti();
    }
    void OnEnable()
    {
        // A stored flag of 1 means the hero was bought in the stage-select shop. This is separate
        // from the endless shop flags.
        if (GameData.LoadStageSelectShopHero(2) == 1)
        { 
            m_StageSelectSecondHeroLock.SetActive(false);
            m_StageSelectSecondHero.GetComponent<Button>().interactable = true;
            m_StageSelectSecondHero.SetActive(true);
        }
        if (GameData.LoadStageSelectShopHero(3) == 1)
        {
           
            m_StageSelectThirdHeroLock.SetActive(false);
            m_StageSelectThirdHero.GetComponent<Button>().interactable = true;
            m_StageSelectThirdHero.SetActive(true);
        }
    }

    void Inti()
    {
        m_Sword = transform.Find("root/Depth_4/Hero_Ability/Heroinformation_1").gameObject;
        m_Archer = transform.Find("root/Depth_4/Hero_Ability/Heroinformation_2").gameObject;
        m_Wizard = transform.Find("root/Depth_4/Hero_Ability/Heroinformation_3").gameObject;

        // Hooks CheckHeroSatisfy to the "root" child's enable callback so navigation matches the
        // heroes that are visible.
        transform.FindChild("root").GetComponent<OnEnableOrOnDisable>().m_OnEnable = CheckHeroSatisfy;
    }
    /// <summary>
    /// Hides every panel and then shows the one for num. Values other than 1–3 leave them all
    /// hidden.
    /// </summary>
    public void BySelectedHeroChangeAbility(int num)
    {
        m_Sword.SetActive(false);
        m_Archer.SetActive(false);
        m_Wizard.SetActive(false);
        m_HeroUI1.SetActive(false);
        m_HeroUI2.SetActive(false);
        m_HeroUI3.SetActive(false);
        if (num == 1) { m_Sword.SetActive(true); m_HeroUI1.SetActive(true); }
        if (num == 2) { m_Archer.SetActive(true); m_HeroUI2.SetActive(true);   }
        if (num == 3) { m_Wizard.SetActive(true); m_HeroUI3.SetActive(true);   }
    }

    /// <summary>
    /// Keeps the largest stage level ever seen; the value is never reset, so it can only grow while
    /// this object lives.
    /// </summary>
    private void GetMaxLevel()
    {
        // With an empty screenLevel list, m_MaxStage stays at its previous value, which is 0 at
        // first.
        for (int i = 0; i < ScreenConfig.s_instance.screenLevel.Count; i++)
        {
            if(ScreenConfig.s_instance.screenLevel[i].m_level>m_MaxStage)
            {
                m_MaxStage = ScreenConfig.s_instance.screenLevel[i].m_level;
            }
        }
    }

    /// <summary>
    /// Fills the star panel for the saved stage and then hides the first star, whatever ExStar
    /// showed.
    /// </summary>
    private void ReadTextWhenSelectLevel()
    {
        m_CurStage = GameData.LoadGoStage();
        ExStar(m_CurStage);
        m_Star1.SetActive(false);
    }

    /// <summary>
    /// Heroes 2 and 3 change the saved hero and texts only when unlocked. The ability panel for num
    /// is switched either way.
    /// </summary>
    public void LoadHeroInfo(int num)
    {
        var m_SecondUnlocked = GameData.LoadStageSelectShopHero(2) == 1;
        var m_ThirdUnlocked = GameData.LoadStageSelectShopHero(3) == 1;
        if (num == 1)
        {
            var _atkgradeinfo = GameData.LoadHeroAtkLevel(num);
            var _hpgradeinfo = GameData.LoadHeroHpLevel(num);
            // Attack comes from the entry at the attack upgrade level; hp is then replaced by the
            // hp of the entry at the HP upgrade level.
            var m_Info = new HeroValueInfo(HeroValue.m_Instance.GetHeroValueInfo(num, _atkgradeinfo));
            m_Info.hp = HeroValue.m_Instance.GetHeroValueInfo(num, _hpgradeinfo).hp;
            GameData.SaveCurrentHero(num);

            m_TextAtk.text = m_Info.attack.ToString();
            m_TextHp.text = m_Info.hp.ToString(); 
           

        }
        if ((num == 2) && m_SecondUnlocked)
        {

           

            var _atkgradeinfo = GameData.LoadHeroAtkLevel(num);
            var _hpgradeinfo = GameData.LoadHeroHpLevel(num);
            var m_Info = new HeroValueInfo(HeroValue.m_Instance.GetHeroValueInfo(num, _atkgradeinfo));
            m_Info.hp = HeroValue.m_Instance.GetHeroValueInfo(num, _hpgradeinfo).hp;
            GameData.SaveCurrentHero(num);

            m_TextAtk.text = m_Info.attack.ToString();
            m_TextHp.text = m_Info.hp.ToString(); 

        }
        if ((num == 3) && m_ThirdUnlocked)
        {

            var _atkgradeinfo = GameData.LoadHeroAtkLevel(num);
            var _hpgradeinfo = GameData.LoadHeroHpLevel(num);
            var m_Info = new HeroValueInfo(HeroValue.m_Instance.GetHeroValueInfo(num, _atkgradeinfo));
            m_Info.hp = HeroValue.m_Instance.GetHeroValueInfo(num, _hpgradeinfo).hp;
            GameData.SaveCurrentHero(num);

            m_TextAtk.text = m_Info.attack.ToString();
            m_TextHp.text = m_Info.hp.ToString();

        }
        BySelectedHeroChangeAbility(num);
      
    }
    

    /// <summary>
    /// Fills the condition stars for thisLevel, then sets the first star from that level's button
    /// state.
    /// </summary>
    public void LoadLevelInfo(int thisLevel,UIButtonControl ButtonControl)
    {
        ExStar(thisLevel);
        ExFirstStar(ButtonControl);
    }
    /// <summary>
    /// For stages up to the maximum, stars 2 and 3 start hidden and Proces reveals them from saved
    /// flags. For a stage beyond the maximum, both stars are shown and the lookup falls back to the
    /// maximum stage. For example, with a maximum of 30, asking for 35 shows both stars and reads
    /// stage 30's data.
    /// </summary>
    public void ExStar(int exStage)
    {
        GetMaxLevel();
        if (exStage <= m_MaxStage)
        { 
            m_Star2.SetActive(false);
            m_Star3.SetActive(false);

        }
        else if (exStage > m_MaxStage)
        {
            m_Star2.SetActive(true);
            m_Star3.SetActive(true);
            exStage = m_MaxStage;
        }
        var info = GameData.LoadStageStar(exStage);
        // The saved string holds one character per condition at positions 0–8. If it is empty or
        // shorter than 9 characters, the stage number is saved and the texts stay as they were.
        if (info.Equals(string.Empty) || info.Length < 9)
        {
            GameData.SaveStage(exStage);
            return;
        }
        // m_Infos is indexed from zero, so stage 1 uses element 0.
        var _info = StageStar.m_Instance.m_Infos[exStage - 1];
        // The conditions are checked in a fixed order. The first non-zero condition fills m_Text2
        // and may light star 2. Every later non-zero condition writes m_Text3 and may light star
        // 3, so the last one leaves its text there. For example, with score, perfect and miss set,
        // m_Text3 ends with the miss text, and star 3 is lit if either perfect or miss is '1'.
        bool _HadCondition = false;
        if (_info.m_Score != 0) { Proces(_HadCondition,info[0], Score(_info.m_Score)); _HadCondition = true; }
        if (_info.m_Perfect != 0) { Proces(_HadCondition,info[1], Perfect(_info.m_Perfect)); _HadCondition = true; }
        if (_info.m_GoodPop != 0) { Proces(_HadCondition, info[2], GoodPop(_info.m_GoodPop)); _HadCondition = true; }
        if (_info.m_BadPop != 0) { Proces(_HadCondition, info[3], BadPop()); _HadCondition = true; }
        if (_info.m_UseSkill != 0) { Proces(_HadCondition,info[4], UseSkill(_info.m_UseSkill)); _HadCondition = true; }
        if (_info.m_UseRevive != 0) { Proces(_HadCondition ,info[5], UseRevive(_info.m_UseRevive)); _HadCondition = true; }
        if (_info.m_Miss != 0) { Proces(_HadCondition , info[6], Miss(_info.m_Miss)); _HadCondition = true; }
        if (_info.m_PassTime != 0) { Proces(_HadCondition,info[7], PassTime(_info.m_PassTime)); _HadCondition = true; }
        if (_info.m_BaseHpPercent != 0) { Proces(_HadCondition,info[8], BaseHpPercent(_info.m_BaseHpPercent)); _HadCondition = true; }
    }
    private void ExFirstStar(UIButtonControl ButtonControl)
    {
        // Treats a level whose button shows the new or locked marker as not yet passed.
        if (ButtonControl.m_NewLevel.activeSelf || ButtonControl.m_LockLevel.activeSelf )
        {
            m_Star1.SetActive(false);		
            NoPassProceFirstStar(NoPassShowFirstStar());
        }
        else 
        {
            m_Star1.SetActive(true); 
            IsPassProceFirstStar(IsPassShowFirstStar());
        }
    }
    private void IsPassProceFirstStar(string text)
    {
        m_Text1.text = text;
    }
    private void NoPassProceFirstStar(string text)
    {
        m_Text1.text = text;
    }
    /// <summary>
    /// The HadCondition flag picks the slot: false means the second text and star, true means the
    /// third. A '1' at this condition's position turns the star on; nothing here turns it off.
    /// </summary>
    private void Proces(bool HadCondition,char info, string text)
    {
        if (HadCondition ==false)
        {
            m_Text2.text =  text;
        }
        else { m_Text3.text = text; }
        if (info == '1') 
        { 
            if (HadCondition == false)
            {
                m_Star2.SetActive(true);
            }
            else { m_Star3.SetActive(true); }
            
        }
    }
    /// <summary>
    /// Both first-star methods return the same fixed text.
    /// </summary>
    private string IsPassShowFirstStar()
    {
       return "过关成功";
    }
    private string NoPassShowFirstStar()
    {
       return "过关成功";
    }
    private string Score(int num)
    {
        return string.Format("获得{0}分",num);
    }
    private string Perfect(int num)
    {
        return string.Format("获得{0}个Perfect",num);
    }
    private string GoodPop(int num)
    {
        return string.Format("获得{0}个好糖果",num);
    }
    private string BadPop()
    {
        return "无坏糖果";
    }
    /// <summary>
    /// A negative count selects the fixed text. Any other value, including 0, is formatted into the
    /// count text.
    /// </summary>
    private string UseSkill(int num)
    {
        if (num < 0)
        {
            return "不使用技能";
        }
        return string.Format("使用{0}次技能",num);
    }
    /// <summary>
    /// num is ignored; the text is fixed. Miss works the same way.
    /// </summary>
    private string UseRevive(int num)
    {
        return "没有使用复活";
    }
    private string Miss(int num)
    {
        return "没有Miss";
    }
    private string PassTime(int num)
    {
        return string.Format("通关时间少于{0}秒",num);
    }
    private string BaseHpPercent(int num)
    {
        return string.Format("城堡HP不少于{0}% ", num);
    }
    /// <summary>
    /// Same navigation wiring as the endless picker, applied to the stage-select buttons. Each
    /// Navigation struct is copied when assigned, and the local value is edited again before the
    /// next assignment.
    /// </summary>
    private void CheckHeroSatisfy()
    {
            if (m_StageSelectThirdHero.activeSelf == true)
            {
                if (m_StageSelectSecondHero.activeSelf == false)
                {
                    // Second hero hidden: the first and third buttons are linked directly.
                    var wizard = new Navigation();
                    wizard.mode = Navigation.Mode.Explicit;
                    wizard.selectOnDown = m_StageSelectThirdHero.GetComponent<Selectable>();
                    m_StageSelectFirstHero.GetComponent<Selectable>().navigation = wizard;
                    wizard.selectOnUp = m_StageSelectFirstHero.GetComponent<Selectable>();
                    m_StageSelectThirdHero.GetComponent<Selectable>().navigation = wizard;
                }
                else if (m_StageSelectSecondHero.activeSelf == true)
                {
                    var archer = new Navigation();
                    archer.mode = Navigation.Mode.Explicit;
                    archer.selectOnDown = m_StageSelectSecondHero.GetComponent<Selectable>();
                    m_StageSelectFirstHero.GetComponent<Selectable>().navigation = archer;
                    archer.selectOnUp = m_StageSelectFirstHero.GetComponent<Selectable>();
                    archer.selectOnDown = m_StageSelectThirdHero.GetComponent<Selectable>();
                    m_StageSelectSecondHero.GetComponent<Selectable>().navigation = archer;
                    archer.selectOnUp = m_StageSelectSecondHero.GetComponent<Selectable>();
                    m_StageSelectThirdHero.GetComponent<Selectable>().navigation = archer;
                }
            }
            // No third hero: the first links down to the second, and the second gets up = first
            // and down = second.
            if (m_StageSelectThirdHero.activeSelf == false && m_StageSelectSecondHero.activeSelf == true)
            {
                var archer = new Navigation();
                archer.mode = Navigation.Mode.Explicit;
                archer.selectOnDown = m_StageSelectSecondHero.GetComponent<Selectable>();
                m_StageSelectFirstHero.GetComponent<Selectable>().navigation = archer;
                archer.selectOnUp = m_StageSelectFirstHero.GetComponent<Selectable>();
                m_StageSelectSecondHero.GetComponent<Selectable>().navigation = archer;
            }  
    }
}
