/*
 * Drives the endless-mode hero picker: it reveals purchased heroes, shows the chosen hero's attack
 * and HP with the endless-mode records, and switches the matching ability panel. OnEnable reads
 * the purchase flags from GameData each time the panel opens. Start runs Inti, which caches the
 * three ability panels that BySelectedHeroChangeAbility needs and hooks CheckHeroSatisfy to the
 * "root" child's enable callback. That way keyboard and gamepad navigation is rebuilt from
 * whichever hero buttons are active. Escape only closes the hero button object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonEndlessHeroLoad : MonoBehaviour
{
    public Text m_EndlessMaxTime;
    public Text m_EndlessMaxScore;
    public Text m_EndlessMaxWave;
    public Text m_HeroAtk;
    public Text m_HeroHp;
    public GameObject m_ButtonHero;
    private GameObject m_All;
    public Button m_Button_Sword;
    public Button m_Button_Archer;
    public Button m_Button_Wizard;
    public GameObject m_EndlessFirstHero;
    public GameObject m_EndlessSecondHeroLock;
    public GameObject m_EndlessThirdHeroLock;
    public GameObject m_EndlessSecondHero;
    public GameObject m_EndlessThirdHero;
    private GameObject m_Sword, m_Archer, m_Wizard;
    public GameObject m_HeroUI1;
    public GameObject m_HeroUI2;
    public GameObject m_HeroUI3;
    /// <summary>
    /// Set in the constructor, so it refers to the most recently constructed instance.
    /// </summary>
    public static UIButtonEndlessHeroLoad m_Instance;
    public UIButtonEndlessHeroLoad()
    {
        m_Instance = this;
    }
    void Awake()
    {
        // Both hero buttons start interactable; whether they are visible is decided later by
        // OnEnable.
        m_EndlessSecondHero.GetComponent<Button>().interactable = true;
        m_EndlessThirdHero.GetComponent<Button>().interactable = true;
    }

    void Start()
    {
        Inti();
    }
    void OnEnable()
    {
        // A stored flag of 1 marks the hero as bought. This only ever unlocks, never relocks, and
        // it runs on every enable, so a purchase made while the panel was hidden shows up the next
        // time it opens.
        if(GameData.LoadEndlessShopHero(2)==1) 
        {
            m_EndlessSecondHeroLock.SetActive(false);
            m_EndlessSecondHero.GetComponent<Button>().interactable = true;
            m_EndlessSecondHero.SetActive(true); 
        }
        if (GameData.LoadEndlessShopHero(3) == 1) 
        {
            m_EndlessThirdHeroLock.SetActive(false);
            m_EndlessThirdHero.GetComponent<Button>().interactable = true;
            m_EndlessThirdHero.SetActive(true);
        }

    }
    void Inti()
    {
        // The paths must exist under this object, otherwise .gameObject on a null Transform
        // throws. These fields stay null until Start has run.
        m_Sword = transform.Find("root/Depth_4/Hero_Ability/Heroinformation_1").gameObject;
        m_Archer = transform.Find("root/Depth_4/Hero_Ability/Heroinformation_2").gameObject;
        m_Wizard = transform.Find("root/Depth_4/Hero_Ability/Heroinformation_3").gameObject;

        // Rebuilds the explicit navigation each time "root" is enabled, after OnEnable may have
        // revealed more heroes.
        transform.FindChild("root").GetComponent<OnEnableOrOnDisable>().m_OnEnable = CheckHeroSatisfy;
        
    }
    /// <summary>
    /// Hides all three panels and hero UIs and then shows only the one for num. A value outside 1–3
    /// leaves everything hidden.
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
        if (num == 2) { m_Archer.SetActive(true); m_HeroUI2.SetActive(true);  }
        if (num == 3) { m_Wizard.SetActive(true); m_HeroUI3.SetActive(true);  }
    }
    /// <summary>
    /// Heroes 2 and 3 update the saved hero and stats only when unlocked. For a locked num = 2, the
    /// text keeps the previous hero's numbers, but the archer panel is still shown at the end.
    /// </summary>
    public void LoadHeroInfo(int num)
    {
        
        var m_SecondUnlocked = GameData.LoadEndlessShopHero(2)==1;
        var m_ThirdUnlocked = GameData.LoadEndlessShopHero(3)==1;
       
        if (num == 1)
        {
            GameData.SaveCurrentHero(num);
            var _atkgradeinfo = GameData.LoadHeroAtkLevel(num);
            var _hpgradeinfo = GameData.LoadHeroHpLevel(num);
            // Attack and HP come from separate upgrade levels. The info is built from the
            // attack-level entry, and then its hp is replaced with the hp of the HP-level entry.
            // For example, atk level 3 and hp level 1 give attack from level 3 and hp from level
            // 1.
            var m_Info = new HeroValueInfo(HeroValue.m_Instance.GetHeroValueInfo(num, _atkgradeinfo));
            m_Info.hp = HeroValue.m_Instance.GetHeroValueInfo(num, _hpgradeinfo).hp;
            GameData.SaveCurrentHero(num);

            m_HeroAtk.text= m_Info.attack.ToString();
            m_HeroHp.text=m_Info.hp.ToString(); 
            LoadEndlessInfo();
        }
        if ((num == 2) && m_SecondUnlocked)
        { 
            GameData.SaveCurrentHero(num);
           
            var _atkgradeinfo = GameData.LoadHeroAtkLevel(num);
            var _hpgradeinfo = GameData.LoadHeroHpLevel(num);
            var m_Info = new HeroValueInfo(HeroValue.m_Instance.GetHeroValueInfo(num, _atkgradeinfo));
            m_Info.hp = HeroValue.m_Instance.GetHeroValueInfo(num, _hpgradeinfo).hp;
            GameData.SaveCurrentHero(num);

            m_HeroAtk.text = m_Info.attack.ToString();
            m_HeroHp.text = m_Info.hp.ToString();
            LoadEndlessInfo();
            
        }
        if ((num == 3) && m_ThirdUnlocked)
        {
            GameData.SaveCurrentHero(num);

            var _atkgradeinfo = GameData.LoadHeroAtkLevel(num);
            var _hpgradeinfo = GameData.LoadHeroHpLevel(num);
            var m_Info = new HeroValueInfo(HeroValue.m_Instance.GetHeroValueInfo(num, _atkgradeinfo));
            m_Info.hp = HeroValue.m_Instance.GetHeroValueInfo(num, _hpgradeinfo).hp;
            GameData.SaveCurrentHero(num);

            m_HeroAtk.text = m_Info.attack.ToString();
            m_HeroHp.text = m_Info.hp.ToString();
            LoadEndlessInfo();
        }
        BySelectedHeroChangeAbility(num);
    }

    /// <summary>
    /// The three records are stored as strings and are copied straight into the labels.
    /// </summary>
    public void LoadEndlessInfo()
    {
        m_EndlessMaxTime.text = GameData.LoadEndlessMaxTime();
        m_EndlessMaxScore.text = GameData.LoadEndlessMaxScore();
        m_EndlessMaxWave.text = GameData.LoadEndlessMaxWave();
    }
    /// <summary>
    /// Navigation is a struct, so each assignment copies its current fields. The code then edits
    /// the same local value and assigns it again. With all three heroes shown, the first hero gets
    /// down = second. The second gets up = first and down = third. The third gets up = second and
    /// down = third. If neither the second nor the third hero is active, no navigation is changed.
    /// </summary>
    public void CheckHeroSatisfy()
    {
        if (m_EndlessThirdHero.activeSelf== true) 
        {
            if (m_EndlessSecondHero.activeSelf == false)
            {
                // Only the first and third heroes are shown. The first hero gets down = third, and
                // the third gets up = first and down = third.
                var wizard = new Navigation();
                wizard.mode = Navigation.Mode.Explicit;
                wizard.selectOnDown = m_EndlessThirdHero.GetComponent<Selectable>();
                m_EndlessFirstHero.GetComponent<Selectable>().navigation = wizard;
                wizard.selectOnUp = m_EndlessFirstHero.GetComponent<Selectable>();
                m_EndlessThirdHero.GetComponent<Selectable>().navigation = wizard;            
            }
            else if (m_EndlessSecondHero.activeSelf == true)
            {
                var archer = new Navigation();
                archer.mode = Navigation.Mode.Explicit;
                archer.selectOnDown = m_EndlessSecondHero.GetComponent<Selectable>();
                m_EndlessFirstHero.GetComponent<Selectable>().navigation = archer;
                archer.selectOnUp = m_EndlessFirstHero.GetComponent<Selectable>();
                archer.selectOnDown = m_EndlessThirdHero.GetComponent<Selectable>();
                m_EndlessSecondHero.GetComponent<Selectable>().navigation = archer;
                archer.selectOnUp = m_EndlessSecondHero.GetComponent<Selectable>();
                m_EndlessThirdHero.GetComponent<Selectable>().navigation = archer;
            }
        }
        // Only the first and second heroes are shown. The second hero ends with up = first and
        // down = second.
        if (m_EndlessThirdHero.activeSelf == false && m_EndlessSecondHero.activeSelf == true)
        {
            var archer = new Navigation();
            archer.mode = Navigation.Mode.Explicit;
            archer.selectOnDown = m_EndlessSecondHero.GetComponent<Selectable>();
            m_EndlessFirstHero.GetComponent<Selectable>().navigation = archer;
            archer.selectOnUp = m_EndlessFirstHero.GetComponent<Selectable>();
            m_EndlessSecondHero.GetComponent<Selectable>().navigation = archer;
        }  
    }

    void Update()
    {
        // Escape closes the hero button object only if it is currently shown. Nothing else in this
        // class reacts to the key.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(m_ButtonHero.activeSelf==true)
            {
                m_ButtonHero.SetActive(false);
            }
           
        }
    }
}
