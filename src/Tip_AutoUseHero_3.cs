/*
 * Shows a tip on this component's own GameObject and, when it is dismissed, records in GameData
 * that the third hero is owned in both the stage-select and endless shops. It then unlocks the
 * matching hero buttons and returns the UIMouse cursor to the stage-select position. HideTips
 * writes the save values before calling BuyHeroInfo, so that method reads them back as 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tip_AutoUseHero_3 : MonoBehaviour {

    public static Tip_AutoUseHero_3 instance;

    private GameObject content;
    public GameObject m_StageSelectOriginalMousePosition;

    public GameObject m_StageSelectThirdHeroLock;
    public GameObject m_StageSelectThirdHero;
    public GameObject m_EndlessThirdHeroLock;
    public GameObject m_EndlessThirdHero;
    public void Awake()
    {
        // Set in Awake so other scripts can reach the tip before any Start runs.
        instance = this;
    }
	void Start () {
        content = transform.gameObject;

	}
	
	public void ShowTips () 
    {
        content.SetActive(true);
	}

    public void HideTips()
    {
        content.SetActive(false);
        GameData.SaveRestart(1);
        GameData.SaveStageSelectShopHero(3, 1);
        GameData.SaveEndlessShopHero(3, 1);

        BuyHeroInfo();
        // Invoke finds MoveMouse by its name, so renaming the method silently stops the cursor
        // move.
        Invoke("MoveMouse", 0.01f);
        GameData.SaveUIName(UIName.m_StageSelect);
    }

    public void BuyHeroInfo()
    {
        if (GameData.LoadStageSelectShopHero(3) == 1)
        {
            m_StageSelectThirdHeroLock.SetActive(false);
            m_StageSelectThirdHero.GetComponent<Button>().interactable = true;
            m_StageSelectThirdHero.SetActive(true);
        }

        if (GameData.LoadEndlessShopHero(3) == 1)
        {
            m_EndlessThirdHeroLock.SetActive(false);
            m_EndlessThirdHero.GetComponent<Button>().interactable = true;
            m_EndlessThirdHero.SetActive(true);
        }
    }

    public void MoveMouse()
    {
        if (GameData.LoadUIName() == UIName.m_StageSelect)
        {
            UIMouse._instance.MoveToGameObject(m_StageSelectOriginalMousePosition);
        }
    }

    public void ExitGame() 
    {
        Application.Quit();
    }
}
