/*
 * Drives the endless-mode menu. On start it registers its return handler with UIControl, shows the
 * saved best time, score and wave, and sets all three hero buttons to launch the endless run
 * directly. SelectedHero opens the hero panel and rewires those buttons so that the archer and
 * wizard launch only when their saved shop flag equals 1, and otherwise show a purchase tip.
 * Launching plays a key sound, saves Endless as the stage type and loads the main scene. Escape
 * closes the hero panel, which also changes where ReturnUI sends the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEndlessMode : MonoBehaviour
{

    public Button m_Button_Sword, m_Button_Archer, m_Button_Wizard;
    public Text m_EndlessMaxTime, m_EndlessMaxScore, m_EndlessMaxWave;
    string ReturnName;
    public GameObject m_ButtonHero;

    void Start()
    {
        ReturnName = UIName.m_ChallengeStage;
        UIControl.m_Instance.AddUI(ReturnName, ReturnUI);
        m_EndlessMaxTime.text = GameData.LoadEndlessMaxTime();
        m_EndlessMaxScore.text = GameData.LoadEndlessMaxScore();
        m_EndlessMaxWave.text = GameData.LoadEndlessMaxWave();
        // Clearing the listeners first means each button runs exactly one launch per click, even
        // if this wiring runs again.
        m_Button_Sword.onClick.RemoveAllListeners();
        m_Button_Archer.onClick.RemoveAllListeners();
        m_Button_Wizard.onClick.RemoveAllListeners();
        m_Button_Sword.onClick.AddListener(() => { StartEndlessMode(); });
        m_Button_Archer.onClick.AddListener(() => { StartEndlessMode(); });
        m_Button_Wizard.onClick.AddListener(() => { StartEndlessMode(); });
    }

    public void SelectedHero()
    {
        m_ButtonHero.SetActive(true);
        // Replaces the listeners set in Start, so after this call clicks go through the ownership
        // check below instead of launching unconditionally.
        m_Button_Sword.onClick.RemoveAllListeners();
        m_Button_Archer.onClick.RemoveAllListeners();
        m_Button_Wizard.onClick.RemoveAllListeners();
        m_Button_Sword.onClick.AddListener(() => { StartStage(); });
        m_Button_Archer.onClick.AddListener(() =>
        {
            // Heroes are looked up by slot number: 2 for the archer here and 3 for the wizard
            // below; any stored value other than 1 shows the tip instead.
            if (GameData.LoadEndlessShopHero(2) == 1)
            {
                StartStage();
            }
            else
            {
                Tip_BuyArcherNow.instance.ShowTips();
            }
        });
        m_Button_Wizard.onClick.AddListener(() =>
        {
            if (GameData.LoadEndlessShopHero(3) == 1)
            {
                StartStage();
            }
            else
            {
                Tip_BuyWizardNow.instance.ShowTips();
            }
        });

    }

    void SetButtonDisable(Button btn)
    {
        btn.interactable = false;
    }

    public void StartStage()
    {
        SoundManager.Instance.PlayingSound("SE_Key_1002");
        // The stage type is saved before the scene load so that code reading it later, such as
        // UIEnemyWaves, takes the Endless branch.
        GameData.SaveStageType((int)GameMode.Endless);
        UILoding._instance.LoadTestSence((int)SceNameList.MainScene);
    }

    private void Update()
    {
        // Escape acts only while the hero panel is open; with it closed, the key does nothing
        // here.
        if (Input.GetKeyDown(KeyCode.Escape)&& m_ButtonHero.activeSelf)
        {
            m_ButtonHero.SetActive(false);
        }

    }
    public void StartEndlessMode()
    {
        SoundManager.Instance.PlayingSound("SE_Key_1002");
        GameData.SaveStageType((int)GameMode.Endless);
        UILoding._instance.LoadTestSence((int)SceNameList.MainScene);
    }

    public void ReturnUI()
    {
        // With the hero panel open, returning stays on endless, otherwise goes to stage select; the saved
        // name records where the player ended up.
        if (m_ButtonHero.activeSelf)
        {
            UIControl.m_Instance.ShowUI(UIName.m_ChallengeStage, true);
            GameData.SaveUIName(UIName.m_ChallengeStage);
        }
        else
        {
            UIControl.m_Instance.ShowUI(UIName.m_StageSelect, true);
            GameData.SaveUIName(UIName.m_StageSelect);
        }
    }
}
