/*
 * Shows a tip held in this object's first child and, once it is hidden, moves the UIMouse cursor
 * to a hint target. The target is chosen from which hero-selection panel and which stage-info
 * panel are open. MoveMouse first redirects m_StageSelectOriginalMousePosition to one of four
 * go-to buttons, then picks the cursor target from the saved UI name. HideHeroSeclect closes both
 * hero panels.
 */
using UnityEngine;

public class Tip_OpenStage_2 : MonoBehaviour {


    public GameObject m_Content;
    public GameObject m_StageSelectOriginalMousePosition;
    public GameObject m_UpdateOriginalMousePositon;
    public GameObject m_ShopOriginalMousePosion;
    public GameObject m_EndlessMousePosition;

    public GameObject m_StageSelectHero;
    public GameObject m_EndlessSelectHero;
    public GameObject m_StageInfoSecond;
    public GameObject m_StageInfoThird;
    public GameObject m_EndlessInfoSecond;
    public GameObject m_EndlessInfoThird;

    public GameObject m_GoToArcher;
    public GameObject m_GoToArcherEndless;
    public GameObject m_GoToMarster;
    public GameObject m_GoToMarsterEndless;


    public static Tip_OpenStage_2 instance;
    private GameObject content;
	void Start () {
        instance = this;
        content = transform.GetChild(0).gameObject;

	}
	
	public void ShowTips () 
    {
        content.SetActive(true);
	}

    public void HideTips()
    {
        content.SetActive(false);
        // HideTips saves no UI name, so MoveMouse uses whatever screen was recorded before the tip
        // opened.
        Invoke("MoveMouse", 0.01f);
    }

    public void OnDisable()
    {
        gameObject.SetActive(false);
    }

    public void MoveMouse()
    {
        if (m_StageSelectHero.activeSelf)
        {
            if(m_StageInfoSecond.activeSelf)
            {
                // This overwrites the field itself, so later calls keep the last redirect when no
                // info panel is active. For example, with the stage hero panel and the second info
                // panel open, the target becomes m_GoToArcher.
                m_StageSelectOriginalMousePosition = m_GoToArcher;
            }
            else if (m_StageInfoThird.activeSelf)
            {
                m_StageSelectOriginalMousePosition = m_GoToMarster;
            }
        }

        if (m_EndlessSelectHero.activeSelf)
        {
            if (m_EndlessInfoSecond.activeSelf)
            {
                // Endless targets are also written to the stage-select field, so they are used
                // only when the saved UI name is stage select. This block runs second and wins if
                // both hero panels are open.
                m_StageSelectOriginalMousePosition = m_GoToArcherEndless;
            }
            else if (m_EndlessInfoThird.activeSelf)
            {
                m_StageSelectOriginalMousePosition = m_GoToMarsterEndless;
            }
        }

        if (GameData.LoadUIName() == UIName.m_StageSelect)
        {
			UIMouse._instance.MoveToGameObject(m_StageSelectOriginalMousePosition);
        }
        else if (GameData.LoadUIName() == UIName.m_ChallengeStage)
        {
			UIMouse._instance.MoveToGameObject(m_EndlessMousePosition);
        }
        else if (GameData.LoadUIName() == UIName.m_Update)
        {
			UIMouse._instance.MoveToGameObject(m_UpdateOriginalMousePositon);
        }
        else if (GameData.LoadUIName() == UIName.m_Shop)
        {
			UIMouse._instance.MoveToGameObject(m_ShopOriginalMousePosion);
        }
       
        
    }

    public void HideHeroSeclect()
    {
        if (m_StageSelectHero.activeSelf)
        {
            m_StageSelectHero.SetActive(false);
        }
        if (m_EndlessSelectHero.activeSelf)
        {
            m_EndlessSelectHero.SetActive(false);
        }
    }

    public void ExitGame() 
    {
        Application.Quit();
    }
}
