/*
 * Sets up the title screen. Start resets the result and wheel flags and the frame rate, and frees
 * unused assets. On a normal launch it starts analytics and selects the start button. When the
 * restart flag is set, it clears the flag and opens the challenge, update or stage select screen
 * from the saved back flags. StartOnClick loads the main scene on a first play. Otherwise it opens
 * the wheel on the first login and stage select after that, covering the switch with a cloud for 2
 * seconds.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UILogin : MonoBehaviour 
{
	public static UILogin _instance=null;
	string m_strUIName;
	private bool canClick;
	/// <summary>
	/// Static, so it keeps counting across scene loads; the UI name is saved only on the first
	/// entry.
	/// </summary>
	static int count=0;//计算进入UILogin的次数
	public Button m_Button;
	public GameObject m_Cloud;
	public GameObject m_HandMouse;
	public bool m_boolReturnButton;
	private Animator anim;
	bool haveMouse;
	/// <summary>
	/// Static and created only once, so the same tip action is reused on every later entry.
	/// </summary>
	static Action action;


	void Start()
	{
		_instance=this;
		ObscuredPrefs.SetNewCryptoKey("YOUR_CRYPTO_KEY");
		GameData.SaveResult (0);//关闭弹出结果界面
		GameData.SaveWheelRotate(0);//关闭转动转盘
		canClick = true;
		Application.targetFrameRate = 30;
		Resources.UnloadUnusedAssets();  
		System.GC.Collect();
		Time.timeScale =1;
		// A restart flag of 0 means this is a normal launch rather than a return from a stage.
		if(GameData.LoadRestart() == 0)
		{
			Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "DemoChannel");
			Umeng.Analytics.SetLogEnabled(false);
			EventSystem.current.SetSelectedGameObject(m_Button.gameObject);
		}
		else 
		{
			GameData.SaveRestart(0);
			if(GameData.LoadBackEndless() == 1) //闯关无尽模式
			{
				UIControl.m_Instance.ShowUI(UIName.m_ChallengeStage,true);
				GameData.SaveBackEndless(0);
			}
			else if (GameData.LoadBackUpdate() == 1)// 从升级界面返回
			{
				UIControl.m_Instance.ShowUI(UIName.m_Update,true);
				GameData.SaveBackUpdate(0);
				GameData.SaveUIName(UIName.m_Update);
			}
			else
			{
				UIControl.m_Instance.ShowUI(UIName.m_StageSelect,true);

				//生成提示
				if(GameData.LoadFirstGame()==0)
				{
					GameData.SaveFirstGame(1);

					if( action ==null)
					{
						action =()=> {
							Tip_FirstShow.S_Instance.ShowTips();
						};
					}
					// The first-game tip is queued 0.5 seconds after stage select opens, and the
					// first-game flag is set so it shows only once.
					TaskFast.AddTask(0.5f,action);
		
				}
			}
		}
		m_strUIName = UIName.m_Login;
		UIControl.m_Instance.AddUI(m_strUIName,ExitOnClick);
		count++;
		if(count == 1)
		{
			GameData.SaveUIName(m_strUIName);
			GameData.LoadUIName();
		}

		


	}

	public void StartOnClick()
	{
		if(canClick)
		{
			// When the first-play flag is 0, the main scene loads through UILoding._instance,
			// which must already exist.
			if(GameData.LoadFirst()==0)
			{
				UILoding._instance.LoadTestSence((int)SceNameList.MainScene);
			}
			else
			{
				// CheckRefreshFreeLottery in UIHappyWheel resets this flag to 0 when a free spin
				// returns, so the wheel opens on the next start.
				if(GameData.LoadFirstLogin()==0)
				{
					GameData.SaveFirstLogin(1);
					GameData.SaveUIName(UIName.m_HappyWheel);
					UIControl.m_Instance.ShowUI(UIName.m_HappyWheel, false);
				}
				else
				{
					UIControl.m_Instance.ShowUI(UIName.m_StageSelect, true);
				}

				//添加云层
				m_Cloud.SetActive(true);
				Invoke("HideCloud",2f);
				CancelInvoke ("ShowHandMouse");
			}
		}
		// canClick is set true only in Start, so every later click is ignored.
		canClick = false;
	}
	public void ExitOnClick()
	{
		Debug.Log("Exit Game...");
	}


	private void HideCloud()
	{
		m_Cloud.SetActive(false);
	}

	public void ShowHandMouse()
	{
		TaskFast.AddTask(2f,()=>{iTween.MoveTo(m_HandMouse,iTween.Hash("y",-365f,"islocal",true));});
	}
	public void OnDisable()
	{
		CancelInvoke ("ShowHandMouse");
	}
}
