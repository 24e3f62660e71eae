/*
 * Handles the in-game pause panel and confirmation tip. Time.timeScale is set to 0 through a tiny
 * Invoke, so it stops on a later frame. Invoke uses scaled time, so ShowTips and HideTips first
 * set the scale to 1 to let that Invoke fire. IsGoHome and IsReset store the confirm action that
 * Submit runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIPause : MonoBehaviour {

	public delegate void OnPause();

	public static UIPause _instance;
	public GameObject m_Tips;
	public OnPause onPause;

	GameObject gameObj;
	float delayed;
	bool isOK;
	// Use this for initialization
	void Start () 
	{
		_instance=this;
		delayed=0.0001f;
		gameObj=transform.GetChild(0).gameObject;
		isOK=true;
	}

	public void IsShowPause()
	{
		// Pausing is ignored when UIGame does not allow it.
		if(UIGame.Instance.m_CanPause)
		{
			m_Tips.SetActive(false);
			if(!gameObj.activeSelf)
			{
				gameObj.SetActive(true);
				UIGame.Instance.m_CursorHand.SetActive(true);

				Invoke("Delayed",delayed);
			}
			else
			{
				gameObj.SetActive(false);
				UIGame.Instance.m_CursorHand.SetActive(false);

				Time.timeScale=1f;
			}
		}

	}

	public void ShowTips()
	{
		Time.timeScale=1f;
		Invoke("Delayed",delayed);
		m_Tips.SetActive(true);
	}
	void Delayed()
	{
		Time.timeScale=0f;
	}
	public void HideTips()
	{
		Time.timeScale=1f;
		Invoke("Delayed",delayed);
		m_Tips.SetActive(false);
	}
	public void Submit()
	{
		// isOK is set true only in Start, so onPause runs at most once per instance.
		if(isOK && onPause!=null)
			onPause();
		isOK=false;
	}

	//弹出重新返回
	public void IsGoHome()
	{
		ShowTips();
		onPause =()=> {
			// UILogin's Start reads this restart flag to go back to a menu screen instead of the
			// title.
			GameData.SaveRestart(1);
			UIGame.Instance.IntiStage(0);
			StopClick();
		};
	}

	public void StopClick(){
		// Turning off the input module on the object named EventSystem blocks further clicks while
		// the stage restarts.
		UnityEngine.GameObject.Find("EventSystem").GetComponent<StandaloneInputModuleTwo>().enabled=false;
	}
	//弹出重新开始
	public void IsReset()
	{
		ShowTips();
		onPause =()=> {
			UIGame.Instance.IntiStage(1);
			StopClick();
		};
	}
}
