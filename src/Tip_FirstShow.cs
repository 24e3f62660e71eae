/*
 * Shows a tip panel, the first child of this object, and on hiding it grants 30000 coins and 10
 * super skill uses. It then refreshes the skill count label and five gold labels from the saved
 * coin value. Start must run first, since it stores the panel and sets the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tip_FirstShow : MonoBehaviour {
	public Text m_CurrentGold;
	public Text m_RollCurrentGold;
	public Text m_ChallengeCurrentGold;
	public Text m_ShopCurrentGold;
	public Text m_HappyCurrentGold;
	public Text m_TextSuperSkillCount;
	public static Tip_FirstShow S_Instance;
	GameObject m_Content;
	// Use this for initialization
	void Start () {
		S_Instance = this;
		m_Content = transform.GetChild (0).gameObject;

		
	}
	
	public void ShowTips(){
		m_Content.SetActive (true);
	}


	public void HideTips(){
		m_Content.SetActive (false);
		// Each HideTips call adds the reward again; for example, 500 saved coins become 30500.
		GameData.SaveCoin (GameData.LoadCoin () + 30000);
		GameData.SaveSuperSkillCount (GameData.LoadSuperSkillCount () + 10);
		m_TextSuperSkillCount.text = "x" + GameData.LoadSuperSkillCount ();
		ShowCoin ();
	}

	void ShowCoin(){
		
		
		m_CurrentGold.text = GameData.LoadCoin ().ToString ();
		m_RollCurrentGold.text = GameData.LoadCoin ().ToString ();
		m_ChallengeCurrentGold.text = GameData.LoadCoin ().ToString ();
		m_ShopCurrentGold.text = GameData.LoadCoin ().ToString ();
		m_HappyCurrentGold.text = GameData.LoadCoin ().ToString ();
	}


	public void ExitGame(){
		Application.Quit ();
	}

}
