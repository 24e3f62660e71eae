/*
 * Toggles a tip panel taken from the first child in Start. On hiding, it schedules MoveMouse 0.05
 * seconds later, which puts the UI cursor on a marker object chosen by the saved UI name. Any UI
 * name other than the four checked leaves the cursor where it is.
 */
using UnityEngine;

public class Tip_SDK : MonoBehaviour {
	public GameObject m_Content;

	public GameObject m_StageSelectOriginalMousePosition;
	public GameObject m_UpdateOriginalMousePositon;
	public GameObject m_ShopOriginalMousePosion;
	public GameObject m_EndlessMousePosition;
	public static Tip_SDK S_Instance;
	GameObject m_TipContent;
	// Use this for initialization
	void Start () {
		S_Instance = this;
		m_TipContent = transform.GetChild (0).gameObject;
		
	}
	
	public void ShowTips(){
		m_TipContent.SetActive (true);
	}


	public void HideTips(){
		// Invoke finds MoveMouse by its name string, so renaming the method silently stops this
		// call.
		Invoke ("MoveMouse",0.05f);
		m_TipContent.SetActive (false);
	}

	void MoveMouse(){
		if (GameData.LoadUIName () == UIName.m_StageSelect) {
			UIMouse._instance.MoveToGameObject (m_StageSelectOriginalMousePosition);
		} else if (GameData.LoadUIName () == UIName.m_ChallengeStage) {
			UIMouse._instance.MoveToGameObject (m_EndlessMousePosition);
		} else if (GameData.LoadUIName () == UIName.m_Update) {
			UIMouse._instance.MoveToGameObject (m_UpdateOriginalMousePositon);
		} else if (GameData.LoadUIName () == UIName.m_Shop) {
			UIMouse._instance.MoveToGameObject (m_ShopOriginalMousePosion);
		}

	}

	public void ExitGame(){
		Application.Quit ();
	}
}
