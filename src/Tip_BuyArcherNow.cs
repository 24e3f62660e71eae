/*
 * Shows a tip panel held in this object's first child. When it is dismissed, it saves the
 * stage-select UI name and, after a short delay, moves the UIMouse cursor to the archer button of
 * whichever hero panel is open. When m_CoinLess is showing, the cursor goes to the confirm image
 * of the open-stage tip instead.
 */
using UnityEngine;

public class Tip_BuyArcherNow : MonoBehaviour {
    public GameObject m_Content;
    private GameObject archerButton;

    public GameObject m_StageSelectHero;
    public GameObject m_EndlessSelectHero;
    public GameObject m_CoinLess;

    public static Tip_BuyArcherNow instance;
    private GameObject content;

    private void Awake()
    {
        instance = this;
    }
	void Start () {
        content = transform.GetChild(0).gameObject;

	}
	
	public void ShowTips () 
    {
        content.SetActive(true);
	}

    public void HideTips()
    {
        // MoveMouse runs after the delay, so it reads the stage-select name saved two lines below.
        Invoke("MoveMouse", 0.01f);
        content.SetActive(false);
        GameData.SaveUIName(UIName.m_StageSelect);
        
    }

    public void OnDisable()
    {
        gameObject.SetActive(false);
    }

    public void MoveMouse()
    {
        if (!m_CoinLess.activeSelf)
        {
            if (m_StageSelectHero.activeSelf)
            {
                // If both hero panels are active, the endless lookup below runs last and wins.
                archerButton = GameObject.Find("Canvas/UIControl/StageSelect/root/Button_Hero/root/Depth_4/Grid_HeroIcon/Button_Archer").gameObject; ;
            }

            if (m_EndlessSelectHero.activeSelf)
            {
                archerButton = GameObject.Find("Canvas/UIControl/ChallengeStage/root/Button_Hero/root/Depth_4/Grid_HeroIcon/Button_Archer").gameObject;;
            }
        }
        else
        {
            archerButton = GameObject.Find("Canvas/UIControl/Tips_OpenStage_2/root/Image_Tips/Image_ok").gameObject;
        }
        if (GameData.LoadUIName() == UIName.m_StageSelect)
        {
			UIMouse._instance.MoveToGameObject(archerButton);
        }
    }

    public void ExitGame() 
    {
        Application.Quit();
    }
}
