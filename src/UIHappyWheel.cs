/*
 * Runs a lucky wheel that picks a prize sector by a weighted random draw, pays that sector's coins
 * at once, and turns the pointer to an angle inside the sector. A spin costs 3000 coins unless a
 * free spin is waiting. The result popup, effects and the next allowed spin come only after
 * m_RotateTimed. Start builds cumulative odds from the stored odds-table index and starts an
 * hourly check that restores the free spin one day after the stored free date. The free flag, odds
 * index, coins and free date are all kept through GameData, so they survive restarts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIHappyWheel : MonoBehaviour {
	
	/// <summary>
	/// 中奖几率结构
	/// </summary>
	public class LotteryType 
	{
		/// <summary>
		/// Degree range for one sector. The values are above 360 because a random angle in this
		/// range gets 14 full turns added before the pointer is tweened to it; all eight ranges are
		/// 30 degrees wide.
		/// </summary>
		public float range1; //min角度
		public float range2; //max角度

		/// <summary>
		/// Running total of the odds of this sector and every sector before it; RondamChoose
		/// compares a 1 to 100 draw against it.
		/// </summary>
		public float limit;//1-100几率范围中的上限
	}
	/// <summary>
	/// 转盘指针图片
	/// </summary>
	public GameObject m_HappyWheelHand;
	public Transform m_HappyWheelButtons;//转盘按钮
	public Animator m_LightFlash; //最后一个灯闪烁组建
	public Transform m_LotteryTips;//抽奖后奖项提示
	public Transform m_CzTips;//没有金币充值提示
	public GameObject m_Effect;//中奖后的的播放的特效
	public GameObject m_LargeAwardEffect;//中奖后的的播放的特效
	public Text m_CurrentGold;//当前的金币
	/// <summary>
	/// Length of the pointer tween and the delay before the result action runs, so the popup
	/// appears when the pointer stops.
	/// </summary>
	public float m_RotateTimed;//转一次的时间

	/// <summary>
	/// Set by SelectedLottery and read by ClickToRotate to choose the music delays; sector 6 is the
	/// largest prize.
	/// </summary>
	private int m_sectorNumber; //第几个扇区被选中 0-7
	private float m_angleZ; //指针z角度	
	private float m_angleZTarget; //目标z角度	

	public Text m_UpdateCurrentGold;//升级界面的金币
	public Text m_RollCurrentGold;//卷轴界面的金币
	public Text m_ChallengeCurrentGold;//挑战界面的的金币
	public Text m_ShopCurrentGold;//商店界面的金币
	/// <summary>
	/// True while a free spin is available; it mirrors GameData's free flag, where 0 means free.
	/// </summary>
	private bool m_isRotateFlag;
	/// <summary>
	/// False from the start of a spin until the delayed result action runs, so a second click
	/// cannot start an overlapping spin.
	/// </summary>
	private bool m_canRotate;
	private List<LotteryType> m_listLotteryType;//所有的奖项信息
	private string m_strCurUIName;
	/// <summary>
	/// Set true by ClickToRotate and false by SetFlag after m_RotateTimed; ReturnUI uses it with
	/// m_audio to pick where back leads.
	/// </summary>
	private bool flag;
	/// <summary>
	/// Odds-table index into Lottery._instance.m_LotteryGlod; each paid spin advances it from 0
	/// through 9 and wraps back to 0.
	/// </summary>
	private int m_uiIndexNow;
	private DateTime m_currentDateTime;
	public void ShowUIHappyWheel()
	{
		UIControl.m_Instance.ShowUI(UIName.m_HappyWheel,false);
		GameData.SaveUIName(UIName.m_HappyWheel);
	}

	void Start()
	{
		m_angleZ= 100f;
		m_canRotate = true;
		// A saved value of 0 means the free spin has not been used yet.
		m_isRotateFlag=(  GameData.LoadHappyWheelIsFree() == 0 ?true:false);

		m_listLotteryType= new List<LotteryType>();
		LoadLotteryOdds();//加载几率参数
		SetFreeDateTime ();
		RefreshGold();
		//注册返回界面
		m_strCurUIName=UIName.m_HappyWheel;
		UIControl.m_Instance.AddUI(m_strCurUIName,ReturnUI);
		// The first check runs after 1 second, then once an hour, so a free spin can come back up
		// to an hour after it is due.
		InvokeRepeating ("CheckRefreshFreeLottery", 1f, 3600f);//1小时检查一次
	}

	/// <summary>
	/// 返回
	/// </summary>
	public void ReturnUI()
	{
		// After a spin's time is over, back re-shows the wheel and its music. Before any spin,
		// back goes to stage select.
		if(flag&&m_audio)
		{
			UIControl.m_Instance.ShowUI(UIName.m_HappyWheel, false);
			SoundManager.Instance.PlayBGM("BG_Ui_1005",true);;
		}
		else if(flag==false)
		{
			UIControl.m_Instance.ShowUI(UIName.m_StageSelect,false);
			SoundManager.Instance.PlayBGM("BG_Ui_1002",true);
		}

	}

	void LoadLotteryOdds()
	{
		// Exactly eight sectors are built, so m_ListLottery must hold at least eight weights.
		for(int i= 0;i< 8 ;i++)m_listLotteryType.Add(new LotteryType());

		m_listLotteryType[0].range1= 438f;m_listLotteryType[0].range2= 468f;
		m_listLotteryType[1].range1= 388f;m_listLotteryType[1].range2= 418f;
		m_listLotteryType[2].range1= 348f;m_listLotteryType[2].range2= 378f;
		m_listLotteryType[3].range1= 658f;m_listLotteryType[3].range2= 688f;
		m_listLotteryType[4].range1= 618f;m_listLotteryType[4].range2= 648f;
		m_listLotteryType[5].range1= 568f;m_listLotteryType[5].range2= 598f;
		m_listLotteryType[6].range1= 528f;m_listLotteryType[6].range2= 558f;
		m_listLotteryType[7].range1= 478f;m_listLotteryType[7].range2= 508f;

		// The limits are built from this index only here, which Start calls. Paid spins save a new
		// index for the next time the wheel starts.
		m_uiIndexNow=GameData.LoadHappyWheelLotteryCount();
		LotteryValueInfo lvi= Lottery._instance.m_LotteryGlod[m_uiIndexNow];
		// The weights are summed into running totals. For example, weights 30, 20, 10 give limits
		// 30, 50, 60, and the draw picks the first sector whose limit it reaches.
		for(int i=0;i<m_listLotteryType.Count;i++)
		{
			if(i>=1)
			{
				m_listLotteryType[i].limit=m_listLotteryType[i-1].limit+lvi.m_ListLottery[i];
			}
			else
			{
				m_listLotteryType[i].limit=lvi.m_ListLottery[i];
			}
		}
		// If a free spin is available, the free button shows; otherwise the pay button shows.
		ChangeHappyWheelButton (!m_isRotateFlag);
	}

	/// <summary>
	/// 抽奖随机选择
	/// </summary>
	int RondamChoose()
	{
		// The integer Range excludes its maximum, so the draw is 1 to 100. For example, with
		// limits 30, 50, 60, a draw of 35 returns sector 1 because 30 < 35 <= 50.
		int random= UnityEngine.Random.Range(1,101); 
		for(int i=0;i<m_listLotteryType.Count;i++)
		{
			if(i>=1)
			{
				if(random> m_listLotteryType[i-1].limit &&  random<= m_listLotteryType[i].limit)
				{
					return i;
				}
			}
			else 
			{
				if(random<= m_listLotteryType[i].limit)
				{
					return i;
				}
			}
		}
		// This is reached only when the draw is above the last limit, meaning the eight weights
		// add up to less than 100; sector 0 is then returned.
		Debug.LogError("抽奖错误，未选中");
		return 0;
	}

	float SelectedLottery()
	{
		int random=RondamChoose();//幸运概率值区域选中
		// A free spin uses up the free flag and switches to the pay button; it does not move the
		// odds index or charge coins.
		if(m_isRotateFlag)//免费
		{
			m_isRotateFlag=false;
			GameData.SaveHappyWheelIsFree(1);
			ChangeHappyWheelButton(true);
		}
		else
		{//收费
			// The index advances before it is saved, so the next load uses the next odds table,
			// and 9 wraps to 0.
			if(m_uiIndexNow < 9)
			{
				m_uiIndexNow ++;
			}
			else
			{
				m_uiIndexNow = 0;
			}
			// The cost is taken when the prize is chosen, before the pointer moves; the top bar
			// shows the reduced amount now and the prize amount when the result action runs.
			GameData.SaveCoin (GameData.LoadCoin () - 3000);
			RefreshGold(); //顶部金币
			GameData.SaveHappyWheelLotteryCount(m_uiIndexNow);
		}
		// The prize is added to the saved coins right away, while the popup waits for the spin to
		// end.
		BySelectedAfterAddCoin(random);
		m_sectorNumber=random;
		// 14 full turns (5040 degrees) are added so the pointer spins many times. For example,
		// sector 2 gives an angle from 5388 to 5418, which iTween eases toward with easeOutQuart.
		return UnityEngine.Random.Range(m_listLotteryType[random].range1,m_listLotteryType[random].range2)+ 14 * 360f ;//不同区域不同角度
	}

	void BySelectedAfterAddCoin(int random)
	{
		int coin=0;
		// Sector 6 pays the most (50000) and sector 7 the least (500); any other value leaves coin
		// at 0.
		switch(random)
		{
		case 0:coin=1000;break;
		case 1:coin=2000;break;
		case 2:coin=3000;break;
		case 3:coin=5000;break;
		case 4:coin=10000;break;
		case 5:coin=20000;break;
		case 6:coin=50000;break;
		case 7:coin=500;break;
		}
		SetLotteryTipsCoin(coin,random);
		GameData.SaveCoin (GameData.LoadCoin () + coin); 
	}

	void SetLotteryTipsCoin( int returnCoin,int sweepstakes)
	{
		// The action re-enables spinning, shows the new coin total and stops the light flash. The
		// tips popup opens only if the wheel is still the saved current screen.
		Action action;
		action = delegate()
		{
			m_canRotate = true;
			RefreshGold();
			
			SetLightFlash(false);

			if(GameData.LoadUIName()==UIName.m_HappyWheel)
			{
				m_LotteryTips.gameObject.SetActive(true);
			}

			// Sector 6 gets the large-award effect and sound; every other sector gets the normal
			// effect.
			if(sweepstakes != 6)
			{
				m_Effect.SetActive(true);
				SoundManager.Instance.PlayBGM("SE_Ui_1013",false);
			}
			else
			{
				m_LargeAwardEffect.SetActive(true);
				SoundManager.Instance.PlayBGM("SE_Ui_1014",false);
			}

			//显示提示声音以及播放奖品特效
			m_LotteryTips.FindChild("Image_Tips/Text_exit").GetComponent<Text>().text = returnCoin.ToString();
			UIHappyNews._instance.ShowPlayerNews(returnCoin); //抽奖信息
		};
		// The action is handed to SD.Coroutine together with m_RotateTimed, the same time the
		// tween uses.
		StartCoroutine(SD.Coroutine(action, m_RotateTimed));
	}

	/// <summary>
	/// 按钮调用开始转动
	/// </summary>
	public void ClickToRotate()
	{
		m_audio=false;
		flag=true;
		//修改教学标识
		GameData.SaveWheelRotate(1);
		if(m_canRotate)
		{
			// A free spin is allowed with any coin count; a paid spin needs at least 3000 coins.
			if(GameData.LoadCoin () - 3000 >= 0||m_isRotateFlag)//充足或者为0的时候
			{
				if(m_isRotateFlag==false)
				{
					Umeng.GA.Use("12",1,3000);			
				}
				m_canRotate=false;
				SetLightFlash(true);//开启状态灯的闪烁
				SoundManager.Instance.PlayBGM("SE_Ui_1012",false);

				// SelectedLottery runs while the tween arguments are built, so the charge, the
				// prize, m_sectorNumber and the target angle are all set before the tween starts.
				iTween.RotateTo(m_HappyWheelHand,iTween.Hash("z",  SelectedLottery(),"time",m_RotateTimed ,"easetype",iTween.EaseType.easeOutQuart));
			}
			else
			{
				m_CzTips.gameObject.SetActive(true);
			}
		}

		// These delays are scheduled on every click, even when no spin started. In that case
		// m_sectorNumber still holds the previous spin's sector.
		float timeRondomRotate=0;
		float timeRotateBack=0;

		timeRotateBack = m_RotateTimed + 3;
		// A sector-6 win holds the background music back 8 seconds after the spin instead of 3,
		// and plays the large-award sound again 3 seconds after it.
		if(m_sectorNumber!=6)
		{
			timeRondomRotate= m_RotateTimed + 3;
		}
		else
		{
			timeRondomRotate= m_RotateTimed + 8;
			Invoke("PlayLargeAwardAudio",timeRotateBack);
		}
		// While a spin runs (flag true, m_audio false, WheelRotate 1), ReturnUI does nothing and
		// UIControl does not call it; SetFlag clears both when the spin's time is over.
		Invoke("SetFlag",m_RotateTimed);
		Invoke("SetFlagMusic",m_RotateTimed);
		Invoke("ReBGM",timeRondomRotate);
	}

	/// <summary>
	/// 指针角度以及最后角度计算
	/// </summary>
	private float ComputeAngleZ()
	{
		bool b=false;
		m_angleZ= 5300;
		//下一次保证指向0度
		for(int i=23;i< 28;i++)
		{
			if(m_angleZ% i ==0)
			{
				m_angleZ+=5;
				b=true;
				break;
			}
		}
		//下下一次保证指向0度
		for(int i=18;i< 23&&b;i++)
		{
			if(m_angleZ% i ==0)
			{
				m_angleZ-=5;
				break;
			}
		}
		return m_angleZ;//随机角度，为了不停在分割线上
	}
	
	//状态灯的闪烁
	public void SetLightFlash(bool flag)
	{
		if(flag)
		{
			m_LightFlash.Play(Animator.StringToHash("LightFlash"));
		}
		else
		{
			m_LightFlash.Play(Animator.StringToHash("Default"));
		}
	}

	void ChangeHappyWheelButton(bool isPayButton)
	{
		if(!isPayButton)
		{
			m_HappyWheelButtons.FindChild("btn_free").gameObject.SetActive(true);
			m_HappyWheelButtons.FindChild("btn_pay").gameObject.SetActive(false);
			return;
		}
		m_HappyWheelButtons.FindChild("btn_free").gameObject.SetActive(false);
		m_HappyWheelButtons.FindChild("btn_pay").gameObject.SetActive(true);
	}

	void CheckRefreshFreeLottery()
	{
	
		if(GameData.LoadHappyWheelIsFree()==1)
		{
			// The saved value is the string written by SetFreeDateTime; one day is added to get
			// the moment the next free spin becomes due.
			DateTime date = DateTime.Parse(GameData.LoadHappyWheelFreeDateTime ());
			date = date.AddDays (1);
			m_currentDateTime = System.DateTime.Now;
			if (m_currentDateTime >= date)
			{
				m_isRotateFlag=true;
				GameData.SaveHappyWheelIsFree (0);
				// Resetting this flag makes the next StartOnClick in UILogin open the wheel
				// instead of stage select.
				GameData.SaveFirstLogin (0);
				ChangeHappyWheelButton(false);
				// Passing true overwrites the stored free date with the current day, so the next
				// free spin is due one day after this check.
				SetFreeDateTime(true);
			}
		}
	}

	/// <summary>
	/// Writes the date only when none is stored yet, or when flag forces it. The hour is fixed at 5
	/// while minutes and seconds are taken from now; at 14:37:12 the stored time is that day at
	/// 05:37:12.
	/// </summary>
	void SetFreeDateTime(bool flag=false)
	{
		if(string.IsNullOrEmpty(GameData.LoadHappyWheelFreeDateTime()) || flag)
		{
			GameData.SaveHappyWheelFreeDateTime (new DateTime (System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day,5,System.DateTime.Now.Minute, System.DateTime.Now.Second).ToString());
		}
	}

	/// <summary>
	/// The same coin total goes to the labels of five screens, so they all agree after a spin.
	/// </summary>
	void RefreshGold()
	{
		m_CurrentGold.text=GameData.LoadCoin().ToString();
		m_UpdateCurrentGold.text=GameData.LoadCoin().ToString();
		m_RollCurrentGold.text=GameData.LoadCoin().ToString();
		m_ChallengeCurrentGold.text=GameData.LoadCoin().ToString();
		m_ShopCurrentGold.text=GameData.LoadCoin().ToString();
	}

	//做精确判断
	public void Check()
	{
		float checkValue=m_HappyWheelHand.transform.rotation.z;
		if(checkValue>=Quaternion.Euler(new Vector3(0,0,m_listLotteryType[1].range1)).z&&checkValue<Quaternion.Euler(new Vector3(0,0,m_listLotteryType[1].range2)).z)
		{
		}
		else if(checkValue>=Quaternion.Euler(new Vector3(0,0,m_listLotteryType[0].range1)).z&&checkValue<Quaternion.Euler(new Vector3(0,0,m_listLotteryType[0].range2)).z)
		{
		}
		else if(checkValue>=Quaternion.Euler(new Vector3(0,0,m_listLotteryType[7].range1)).z&&checkValue<Quaternion.Euler(new Vector3(0,0,m_listLotteryType[7].range2)).z)
		{
		}
		else if(checkValue>=Quaternion.Euler(new Vector3(0,0,m_listLotteryType[6].range1)).z&&checkValue<Quaternion.Euler(new Vector3(0,0,m_listLotteryType[6].range2)).z)
		{
		}
		else if(checkValue>=Quaternion.Euler(new Vector3(0,0,m_listLotteryType[5].range1)).z&&checkValue<Quaternion.Euler(new Vector3(0,0,m_listLotteryType[5].range2)).z)
		{
		}
		else if(checkValue>=Quaternion.Euler(new Vector3(0,0,m_listLotteryType[4].range1)).z&&checkValue<Quaternion.Euler(new Vector3(0,0,m_listLotteryType[4].range2)).z)
		{
		}
		else if(checkValue>=Quaternion.Euler(new Vector3(0,0,m_listLotteryType[3].range1)).z&&checkValue<Quaternion.Euler(new Vector3(0,0,m_listLotteryType[3].range2)).z)
		{

		}
	}

	void SetFlag()
	{
		flag=false;
		GameData.SaveWheelRotate(0);
	}
	void ReBGM()
	{
		SoundManager.Instance.PlayBGM("BG_Ui_1005",true);;
	}
	void SetFlagMusic()
	{
		m_audio=true;
	}
	void PlayLargeAwardAudio()
	{
		SoundManager.Instance.PlayBGM("SE_Ui_1014",false);
	}
	//音乐是否播放
	bool m_audio=true;
	/// <summary>
	/// Closing the result popup cancels the delayed music and large-award sound and starts the
	/// background music at once.
	/// </summary>
	public void HideTipAward()
	{
		m_LotteryTips.gameObject.SetActive(false);
		CancelInvoke("ReBGM");
		CancelInvoke("PlayLargeAwardAudio");
		SoundManager.Instance.PlayBGM("BG_Ui_1005",true);

	}

	public void NoCoin()
	{
		m_CzTips.gameObject.SetActive(false);
		// Cancels the ReBGM and the large-award sound that ClickToRotate scheduled even though no
		// spin started.
		CancelInvoke("ReBGM");		
		CancelInvoke("PlayLargeAwardAudio");
	}

}
