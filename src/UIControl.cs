/*
 * Central menu controller. It switches the page whose GameObject name matches, and routes Escape
 * either to closing the topmost open tip or to leaving the current page. ShowUI records which page
 * is open, or remembers the previous one when called with false. OnEsc then calls the handler
 * registered for the page through AddUI, or returns to the remembered page. UIName holds the page
 * names used both as those keys and as the m_UI object names.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIControl : MonoBehaviour
{
    public static UIControl m_Instance;
    public GameObject[] m_UI;
    public GameObject m_Tip1;
    public GameObject m_Tip2;
    public GameObject m_Tip3;
    public GameObject m_TipBuyStage;
    public GameObject m_TipBuyAllStage;
    public GameObject m_TipBuyWizard;
    public GameObject m_TipBuyArcher;
    public GameObject m_TipSDK;
    public GameObject m_TipShowFirst;
    public GameObject m_UILogin;
    public Text m_CurrentGold,m_RollCurrentGold, m_ChallengeCurrentGold,m_ShopCurrentGold,m_HappyCurrentGold;
    public Text m_TextSuperSkillCount;
    public GameObject m_TipSecond,m_TipThird,m_TipAutoSecond,m_TipAutoThird;

    public delegate void OpenUI();
    /// <summary>
    /// Maps a page name to its Escape handler. It is filled by AddUI, and a name may be registered
    /// once.
    /// </summary>
    private Dictionary<string, OpenUI> m_dic = new Dictionary<string, OpenUI>();

    /// <summary>
    /// m_OpenUIName is the page whose handler Escape calls, starting with the stage select. When
    /// m_CancleUIName is not empty, it names a page that Escape returns to instead.
    /// </summary>
    private string m_OpenUIName = UIName.m_StageSelect;
    private string m_CancleUIName = "";

    void Awake()
    {
        m_Instance = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only one tip is closed per key press, checked in this order.
            if (m_Tip1.activeSelf)
            {
                m_Tip1.SetActive(false);
            }
            else if (m_Tip2.activeSelf)
            {
                m_Tip2.SetActive(false);
                // The MoveMouse follow-up runs 0.01 seconds after the tip is hidden. Invoke finds
                // it by method name, so these names must match the public methods below.
                Invoke("EscMoveMouse_Tip2", 0.01f);
            }
            else if (m_TipBuyStage.activeSelf)
            {
                m_TipBuyStage.SetActive(false);
                Invoke("EscMoveMouse_TipBuyStage", 0.01f);
            }
            else if (m_TipBuyAllStage.activeSelf)
            {
                m_TipBuyAllStage.SetActive(false);
                Invoke("EscMoveMouse_TipBuyAllStage", 0.01f);
            }
            else if (m_TipBuyWizard.activeSelf)
            {
                m_TipBuyWizard.SetActive(false);
                Invoke("EscMoveMouse_TipBuyWizard", 0.01f);
            }
            else if (m_TipBuyArcher.activeSelf)
            {
                m_TipBuyArcher.SetActive(false);
                Invoke("EscMoveMouse_TipBuyArcher", 0.01f);
            }
            else if (m_Tip3.activeSelf)
            {
                m_Tip3.SetActive(false);
            }
            else if (m_TipSDK.activeSelf)
            {
                // These two tips are closed through their own HideTips rather than by deactivating
                // them here.
                Tip_SDK.S_Instance.HideTips();
            }
            else if (m_TipShowFirst.activeSelf)
            {
                Tip_FirstShow.S_Instance.HideTips();
                
            }
			else if(m_TipSecond.activeSelf)
			{
				m_TipSecond.SetActive(false);
			}
			else if(m_TipThird.activeSelf)
			{
				m_TipThird.SetActive(false);
			}
            else if (GameData.LoadWheelRotate() != 1 && m_UILogin.activeSelf == false
                && m_TipAutoSecond.activeSelf == false && m_TipAutoThird.activeSelf == false)
            {
                OnEsc();
            }

        }
    }
    private void ShowCoin()
    {
        // The same coin total is written into every page's gold label.
        m_CurrentGold.text = GameData.LoadCoin().ToString(); 
        m_RollCurrentGold.text = GameData.LoadCoin().ToString(); 
        m_ChallengeCurrentGold.text = GameData.LoadCoin().ToString();
		m_ShopCurrentGold.text = GameData.LoadCoin().ToString();
        m_HappyCurrentGold.text = GameData.LoadCoin().ToString();
    }

	public void EscMoveMouse_Tip2()
	{
		Tip_OpenStage_2.instance.MoveMouse();
	}
	
	public void EscMoveMouse_TipBuyStage()
	{
		Tip_UnlockNextLevel.instance.MoveMouse();
	}
	
	public void EscMoveMouse_TipBuyAllStage()
	{
		Tip_UnlockAllLevel.instance.MoveMouse();
	}
	
	public void EscMoveMouse_TipBuyWizard()
	{
		Tip_BuyThirdHero.instance.MoveMouse();
	}

	public void EscMoveMouse_TipBuyArcher()
	{
		Tip_BuySecondHero.instance.MoveMouse();
	}

    /// <summary>
    /// With openSetOpenUIName false, the page that was open is remembered so the next Escape
    /// returns to it, and m_OpenUIName keeps its value.
    /// </summary>
    public void ShowUI(string name, bool openSetOpenUIName = true)
    {
        if (openSetOpenUIName)
        {
            m_OpenUIName = name;
        }
        else
        {
            m_CancleUIName = m_OpenUIName;
        }

        for (int i = 0; i < m_UI.Length; i++)
        {
            // Matching is by GameObject name. The page's first child is toggled, not the entry
            // itself.
            if (m_UI[i].name == name)
            {
                m_UI[i].transform.GetChild(0).gameObject.SetActive(true);
            }

            // Only entries whose own GameObject is active have their first child hidden.
            if (m_UI[i].activeSelf && m_UI[i].name != name)
            {
                m_UI[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
    private void OnEsc()
    {
        SoundManager.Instance.PlayingSound("SE_Key_1002");
        if (m_OpenUIName != string.Empty && m_CancleUIName == string.Empty)
        {
            // The dictionary indexer throws KeyNotFoundException if the current page name was
            // never registered through AddUI.
            OpenUI fun = m_dic[m_OpenUIName];
            if (fun != null)
                fun();
            else
                Debug.LogError("OnEsc OpenUI is null" + m_OpenUIName);
           
        }
        else if (m_CancleUIName != string.Empty)
        {
            // Passing false sets m_CancleUIName again, so it is cleared on the next line after the
            // page is shown and its name saved.
            ShowUI(m_CancleUIName, false);
            GameData.SaveUIName(m_CancleUIName);
            m_CancleUIName = string.Empty;
        }
    }

    /// <summary>
    /// The first handler registered for a name is kept. A second registration is only logged.
    /// </summary>
    public void AddUI(string strName, OpenUI fun)
    {
        if (!m_dic.ContainsKey(strName))
        {
            m_dic.Add(strName, fun);
        }
        else
        {
            Debug.LogError("AddUI Exist uiname = " + strName);
        }

    }

}
public static class UIName
{
    public static string m_Login = "Login";
    public static string m_StageSelect = "StageSelect";
    public static string m_Update = "Update";
    public static string m_ChallengeStage = "ChallengeStage";
    public static string m_Shop = "Shop";
    public static string m_HappyWheel = "UI_HappyWheel";
    public static string m_TheEnd = "TheEnd";
}
