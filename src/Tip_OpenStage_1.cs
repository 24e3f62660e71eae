/*
 * Toggles a tip panel, the first child found in Start, through ShowTips and HideTips, and can quit
 * the application.
 */
using UnityEngine;

public class Tip_OpenStage_1 : MonoBehaviour {
	public GameObject m_Content;
	public static Tip_OpenStage_1 S_Instance;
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
		m_TipContent.SetActive (false);
	}

	public void ExitGame(){
		Application.Quit ();
	}
}
