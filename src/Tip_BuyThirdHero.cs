/*
 * Follows the same pattern for the third-hero purchase tip. The first child is toggled, hiding
 * saves the Update screen as current, and a delayed MoveMouse puts the UIMouse cursor on the
 * target that matches the saved UI name.
 */
using UnityEngine;

public class Tip_BuyThirdHero : MonoBehaviour {


    public GameObject m_Content;
    public GameObject m_StageSelectOriginalMousePosition;
    public GameObject m_UpdateOriginalMousePositon;
    public GameObject m_ShopOriginalMousePosion;
    public GameObject m_EndlessMousePosition;

    public static Tip_BuyThirdHero instance;
    private GameObject content;
	void Start () {
        // instance is only set once Start runs, which requires this object to be active.
        instance = this;
        content = transform.GetChild(0).gameObject;

	}
	
	public void ShowTips () 
    {
        content.SetActive(true);

	}

    public void HideTips()
    {
        // After the delay MoveMouse reads the Update name saved below and targets
        // m_UpdateOriginalMousePositon.
        Invoke("MoveMouse", 0.01f);
        content.SetActive(false);
        GameData.SaveUIName(UIName.m_Update);
    }

    public void OnDisable()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Invoked by name from HideTips; any UI name other than these four moves nothing.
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
