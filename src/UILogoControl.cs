using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UILogoControl : MonoBehaviour {
	
	/// <summary>
	/// 显示视频logo开关
	/// </summary>
	public bool m_ShowLogo;
	/// <summary>
	/// 延迟播放
	/// </summary>
	public bool m_IsDelayShow;
	/// <summary>
	/// 是否播放视频
	/// </summary>
	public bool m_PlayMovie;

	public List<GameObject> m_Logos;

	private int count;
	private Task taskDelayFadeAlpha;

	// Use this for initialization
	void Start () 
	{

	
		
	}
	
	void OnEnable()
	{
	
		// Logos only play on a fresh launch. On restart, Go is not set here.
		if (GameData.LoadRestart () == 0)
		{
		
			if(m_ShowLogo)
			{

				// 显示LOGO
				m_Logos[0].transform.parent.gameObject.SetActive(true);
			}

			// Delayed so the logo parent is active first.
			Invoke("ShowLogo",0.01f);
		}
	}

	//显示Logo动画
	public void ShowLogo()
	{
		if(m_ShowLogo)
		{
			//显示logo个数不足
			if(count < m_Logos.Count)
			{
				if(count>0)
				{
					m_Logos[count-1].SetActive(false);
				}
				m_Logos[count].SetActive(true);
				EventSystem.current.SetSelectedGameObject(m_Logos[count]);
				if (m_IsDelayShow)
				{
					var tempGraphic = m_Logos[count].GetComponent<Graphic>();
					//收回
					taskDelayFadeAlpha = TaskFast.AddTask(1,()=>
					{
						tempGraphic.CrossFadeAlpha(0, 1.5f, true);
					});
					Invoke("ShowLogo",2.5f);
				}
				count++;

			}
			else
			{
				// After the last logo: hide the group, focus Start, play Go, move the hand
				// pointer.
				m_Logos[m_Logos.Count-1].SetActive(false);
				m_Logos[m_Logos.Count-1].transform.parent.gameObject.SetActive(false);
				EventSystem.current.SetSelectedGameObject(transform.FindChild("Button/Button_Start").gameObject);
				GetComponent<Animator>().SetBool("Go",true);	
				UILogin._instance.ShowHandMouse();
			}
		}
		else
		{
			//非播放logo的情况
			GetComponent<Animator>().SetBool("Go",true);
			UILogin._instance.ShowHandMouse();
		}
	}

	public void OnClick()
	{
		// Skips the current logo. The pending fade, if any, and the scheduled ShowLogo are stopped
		// before the next logo shows.
		if (taskDelayFadeAlpha != null) taskDelayFadeAlpha.Stop();
		CancelInvoke("ShowLogo");
		ShowLogo();		
	}
	
}
