/*
 * Drives one stage button: it raises onSelect when the event system selects it, and switches child
 * objects to show the stage as new, locked or cleared with one to three stars. The star count
 * comes from a saved string, counting the '1' characters among its first nine. A missing or short
 * string saves the stage, marks the button new and counts zero. UnlockEffect plays a timed effect
 * and sounds only on the stage select screen.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIButtonControl : MonoBehaviour ,ISelectHandler{

	public class ButtonSelectedEvent : UnityEvent {}
	private ButtonSelectedEvent m_ButtonSelectedEvent = new ButtonSelectedEvent();

	public void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
	{
		
		m_ButtonSelectedEvent.Invoke ();

	}

	/// <summary>
	/// Replacing the event through this setter drops every listener added to the old one.
	/// </summary>
	public ButtonSelectedEvent onSelect { get { return m_ButtonSelectedEvent; } set { m_ButtonSelectedEvent = value; } }

	public bool m_boolIsAd = false;
	public int m_intViewIndex = 0;
	public int m_Stage;
	public bool m_beflag;

	public GameObject m_NewLevel;
	public GameObject m_LockLevel;
	public GameObject m_ClearLevel;
	public GameObject m_Star1;
	public GameObject m_Star2;
	public GameObject m_Star3;
	public GameObject m_UnlockEffect;


	public bool _boolFlagCanBuyThisLevle = false;

	public void CanBuyThisLevel(){
		_boolFlagCanBuyThisLevle = true;
	}
	public void CannotBuyThisLevel(){
		_boolFlagCanBuyThisLevle = false;
	}

	public void NewLevel(){
		m_NewLevel.SetActive (true);
		m_LockLevel.SetActive (false);
		m_Star1.SetActive (false);
		m_Star2.SetActive (false);
		m_Star3.SetActive (false);
	}

	public void OldLevel(int stage){
		m_NewLevel.SetActive (false);
		m_LockLevel.SetActive (false);
		m_ClearLevel.SetActive (true);
		m_Star1.SetActive (true);
		m_Star2.SetActive (false);
		m_Star3.SetActive (false);
		// Star1 stays on for a cleared level; a count of 1 lights Star2, 2 lights Star2 and Star3,
		// and 0 or anything above 2 leaves only Star1. When ExStarLength falls back to NewLevel,
		// Star1 is turned off again.
		int tempLength = ExStarLength (stage);
		if (tempLength == 0) {
		} else if (tempLength == 1) {
			m_Star2.SetActive (true);
		} else if(tempLength== 2) {
			m_Star2.SetActive (true);
			m_Star3.SetActive (true);
		}
	}

	public int ExStarLength(int stage){
		string starNum = string.Empty;
		string tempStar = GameData.LoadStageStar(stage);
		if (tempStar.Equals (string.Empty) || tempStar.Length < 9) {
			GameData.SaveStage (stage);
			Debug.LogError ("ExStar GameData.LoadStageStar star :" + tempStar);
			NewLevel ();
			return 0;
		}
		char[] tempChar = tempStar.ToCharArray ();
		// Only the first nine characters are read; for example, "110000000" gives a count of 2.
		if (tempChar [0] == '1') {
			starNum += "1";
		}
		if (tempChar [1] == '1') {
			starNum += "1";
		}
		if (tempChar [2] == '1') {
			starNum += "1";
		}
		if (tempChar [3] == '1') {
			starNum += "1";
		}
		if (tempChar [4] == '1') {
			starNum += "1";
		}
		if (tempChar [5] == '1') {
			starNum += "1";
		}
		if (tempChar [6] == '1') {
			starNum += "1";
		}
		if (tempChar [7] == '1') {
			starNum += "1";
		}
		if (tempChar [8] == '1') {
			starNum += "1";
		}


		return starNum.Length;
	}

	public void LockLevel(){
		m_NewLevel.SetActive (false);
		m_LockLevel.SetActive (true);
		m_Star1.SetActive (false);
		m_Star2.SetActive (false);
		m_Star3.SetActive (false);
	}

	public void UnlockEffect(){
		if (GameData.LoadUIName () == UIName.m_StageSelect) {
			m_UnlockEffect.SetActive (true);
			// The unlock sound starts at 1 second; at 3 seconds the effect is hidden and the
			// looping background track is requested.
			Invoke ("StopUnlockEffect", 3f);
			Invoke ("PlayBGAudio", 3f);
			Invoke ("PlayUnlockAudio",1f);
		}
	}

	void StopUnlockEffect(){
		m_UnlockEffect.SetActive (false);
	}
	void PlayUnlockAudio(){
		SoundManager.Instance.PlayBGM ("SE_Ui_1003",false);
	}
	void PlayBGAudio(){
		SoundManager.Instance.PlayBGM ("BG_Ui_1002",true);
	}

}
