using UnityEngine;

/// <summary>
/// Tip shown when a super-skill purchase would take the count past 99.
/// </summary>
public class Tip_99skills : MonoBehaviour {

	public static Tip_99skills Instance;
	GameObject m_TipContent;

	void Start () {
		Instance = this;
		m_TipContent = transform.GetChild (0).gameObject;
	}

	public void ShowTips(){
		m_TipContent.SetActive (true);
	}

	public void HideTips(){
		m_TipContent.SetActive (false);
	}
}
