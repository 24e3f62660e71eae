/*
 * Toggles a tip panel found as the first child in Start and offers a quit action; S_Instance holds
 * the last started copy.
 */
using UnityEngine;

public class Tips : MonoBehaviour {

	public GameObject m_Content;
	public static Tips S_Instance;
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
