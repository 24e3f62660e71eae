/*
 * Shows a tip panel held in this object's first child. Hiding it records the Update screen as the
 * current UI, then returns the UIMouse cursor to the saved position for whichever of four screens
 * GameData names.
 */
using UnityEngine;

public class Tip_BuySecondHero : MonoBehaviour {


    public GameObject m_Content;
    public GameObject m_StageSelectOriginalMousePosition;
    public GameObject m_UpdateOriginalMousePositon;
    public GameObject m_ShopOriginalMousePosion;
    public GameObject m_EndlessMousePosition;

    public static Tip_BuySecondHero instance;
    private GameObject content;
	void Start () {
        // Assigned in Start rather than Awake, so instance stays null until this object has been
        // active long enough for Start to run.
        instance = this;
        content = transform.GetChild(0).gameObject;

	}
	
	public void ShowTips () 
    {
        content.SetActive(true);

	}

    public void HideTips()
    {
        // MoveMouse runs after the delay and reads the Update name saved below, so the cursor lands
        // on m_UpdateOriginalMousePositon.
        Invoke("MoveMouse", 0.01f);
        content.SetActive(false);
        GameData.SaveUIName(UIName.m_Update);
    }

    public void OnDisable()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each branch reloads the UI name from GameData; a name outside the four listed leaves the
    /// cursor where it is.
    /// </summary>
    public void MoveMouse()
    {
        if(GameData.LoadUIName() == UIName.m_StageSelect)
        {
			UIMouse._instance.MoveToGameObject(m_StageSelectOriginalMousePosition);
        }
        else if(GameData.LoadUIName() == UIName.m_ChallengeStage)
        {
			UIMouse._instance.MoveToGameObject(m_EndlessMousePosition);
        }
        else if(GameData.LoadUIName() == UIName.m_Update)
        {
			UIMouse._instance.MoveToGameObject(m_UpdateOriginalMousePositon);
        }
        else if(GameData.LoadUIName() == UIName.m_Shop)
        {
			UIMouse._instance.MoveToGameObject(m_ShopOriginalMousePosion);
        }
    }

    public void ExitGame() 
    {
        Application.Quit();
    }
}
