/*
 * Builds and drives the stage-select scroll. LoadLevelButton creates one button per stage up to
 * the highest configured level, sets each one's state against the saved go-stage, and wires
 * selection to OnSelectLevelRoll and clicks to SelectedHero. Pages of ten stages scroll by
 * tweening m_Content's local x, while selectButtonIndex tracks the page the selection is on.
 * Choosing a hero in the m_ButtonHero panel leads to StartStage, which loads the main scene. After
 * an unlock, GoNewLevelUnlock and its delayed follow-up restate the buttons, and GetStarCount
 * rebuilds the saved star total.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 关卡选关界面
/// </summary>
public class UIStageSelect : MonoBehaviour 
{


	public GameObject m_Content;
	public GameObject m_Button;//关卡按钮
    public GameObject m_ButtonHero;//英雄按钮
    public GameObject Button_arrow;//按钮箭头
    public Button m_Button_Sword;//剑士
    public Button m_Button_Archer;//弓箭手
    public Button m_Button_Wizard;//魔法师
    /// <summary>
    /// Stage button that opened the hero panel. Update hands the selection back to it when Escape
    /// closes the panel.
    /// </summary>
    private GameObject cur_selectobj;
    private string UI;//当前UI
    /// <summary>
    /// Coins a buyable locked stage needs before SelectedHero shows the unlock tip. It has the same
    /// default as UIShop.BuyNextLevelCoin.
    /// </summary>
    private int ButtonToGOLD = 5000;//选关界面需要金币的按钮
    public GameObject m_TipAutoArcher;
    public GameObject m_TipAutoWizard;
    public GameObject m_LockSecond;
    public GameObject m_LockThird;
	private Vector3 defPoint;//Content复位点
	/// <summary>
	/// Target local x for ByiTweenRoll, set by BtnRolling and RollIndex.
	/// </summary>
	private float curPoint;//Content当前位置
    private float defTrans;
    /// <summary>
    /// Scroll distance of one page. Consecutive pagePoints entries differ by exactly this amount.
    /// </summary>
    private float scfLevelMove = 1700f;//内容移动距离
    private float pwfLevelMove = 1995f;
	private float rollRemoveBug;//卷轴翻页BUG裁剪
	private float totalDistance = 0f;
	/// <summary>
	/// Content x for pages 1 to 3. RollIndex derives every page from the first entry and
	/// scfLevelMove, so later pages need no entry here.
	/// </summary>
	private float[] pagePoints = { 14043f, 12343f, 10643f };
    private bool bRollingOver = true;//卷动锁
    public bool m_IsRead = true;//存档锁
	private Transform contentTrans;
	private float cscale;
    /// <summary>
    /// One-based page the selection is on, or -1 while the go-stage lies within the first ten
    /// stages. OnSelectLevelRoll compares computed page numbers against it before scrolling.
    /// </summary>
    private int selectButtonIndex;

    private bool readTrun = false; 

	/// <summary>
	/// Seconds between the unlock effect in GoNewLevelUnlock and the button refresh in
	/// InvokeGoNewLevleUnlock.
	/// </summary>
	public float m_FreshUnlockDelayTime = 1f;

	void Start()
    {
        System.GC.Collect();
		UI = UIName.m_StageSelect;
        UIControl.m_Instance.AddUI(UI, ReturnUI);
		contentTrans = m_Content.transform;
        // Captured before any scrolling, so ResetContextPoint always returns to the unscrolled
        // position.
        defPoint = m_Content.transform.localPosition;
        // The buttons are built 0.1 s later through Invoke by name, so renaming LoadLevelButton
        // breaks the panel.
        Invoke ("LoadLevelButton", 0.1f);
    }

    /// <summary>
    /// 显示关卡选关界面
    /// </summary>
    public void StageSelectOnClick()
    {
        SoundManager.Instance.PlayingSound("SE_Key_1002");
        UIControl.m_Instance.ShowUI(UIName.m_StageSelect,true);
        // Each time the panel opens, GoNewLevelMouse resets the scroll, moves the cursor and
        // recounts the stars.
        Invoke("GoNewLevelMouse", 0.15f);
        GameData.SaveUIName(UIName.m_StageSelect);
        
    }

    /// <summary>
    /// 显示强化能力界面
    /// </summary>
    public void StrengthenAbilitOnClick()
    {
         SoundManager.Instance.PlayingSound("SE_Key_1002");
        UIControl.m_Instance.ShowUI(UIName.m_Update, false);
        GameData.SaveUIName(UIName.m_Update);
       
    }

    /// <summary>
    /// 显示无尽模式界面
    /// </summary>
	public void EndlessModeOnClick()
	{
        SoundManager.Instance.PlayingSound("SE_Key_1002");
        UIControl.m_Instance.ShowUI(UIName.m_ChallengeStage, true);
        GameData.SaveUIName(UIName.m_ChallengeStage);
    }

    public void GoldHouseOnClick()
    {
        SoundManager.Instance.PlayingSound("SE_Key_1002");
        UIControl.m_Instance.ShowUI(UIName.m_Shop,false);
        GameData.SaveUIName(UIName.m_Shop);
    }
    /// <summary>
    /// 返回上一界面
    /// </summary>
    public void ReturnUI()
	{
        // While the hero panel is open this does nothing; Update closes that panel on Escape.
        if (!m_ButtonHero.activeSelf) 
        {
            Tips.S_Instance.ShowTips();
        }
     
	}

	/// <summary>
    /// 关卡卷动箭头指示
    /// </summary>
    /// <param name="index">0:无箭头1：有右箭头2：有左箭头3：有左右箭头</param>
    private void ShowBtnArrow(int index)
    {
        // Only children 0 and 1 of Button_arrow are toggled. Index 0, or any value outside 1 to 3,
        // leaves both as they were.
        if (index == 1)
        {
            Button_arrow.transform.GetChild(1).gameObject.SetActive(true);
            Button_arrow.transform.GetChild(0).gameObject.SetActive(false);

        }
        if (index == 2)
        {
            Button_arrow.transform.GetChild(0).gameObject.SetActive(true);
            Button_arrow.transform.GetChild(1).gameObject.SetActive(false);
            
        }
        if (index == 3)
        {
            Button_arrow.transform.GetChild(0).gameObject.SetActive(true);
            Button_arrow.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 关卡卷动箭头位置，跟随RollingView卷动和选关结束回到中心关卡时刷新箭头
    /// </summary>
    /// <param name="level">当前关卡</param>
    private void ByLevelShowBtnArrow(float level)
    {
        // Stages up to 10 show only child 0. A stage on the last page of ten shows only child 1. A
        // stage whose page lies beyond the maximum level's page changes nothing.
        int maxLevel = GetMaxLevel();
        if (level <= 10)
        {
            ShowBtnArrow(2);
        }
        if (level > 10)
        {
            // Pages of ten: with maxLevel 35 and level 25 it is CeilToInt(3.5)=4 > CeilToInt(2.5)=3,
            // so both arrows show.
            if (Mathf.CeilToInt(maxLevel/10f) > Mathf.CeilToInt(level/10))
            {
                ShowBtnArrow(3);
            }
            else if (Mathf.CeilToInt(maxLevel / 10f) == Mathf.CeilToInt(level / 10))
            {
                ShowBtnArrow(1);
            }
        }
    }

    
    /// <summary>
	/// 重置Content位置
	/// </summary>
	public void ResetContextPoint ()
    {
		m_Content.transform.localPosition = defPoint;
	}

    /// <summary>
    /// 按钮卷轴
    /// </summary>
    /// <param name="right">rignt = true:向右移动</param>
    public void BtnRolling(bool right)
    {
        rollRemoveBug = 0f;
        if (right)
        {
            // Moving right takes one page off x with no lower bound. Moving left adds a page but
            // is clamped at pagePoints[0], the first page.
            curPoint = contentTrans.localPosition.x - scfLevelMove;
        }
        else
        {
            curPoint = contentTrans.localPosition.x + scfLevelMove;
            if (curPoint > pagePoints[0])
            {
                curPoint = pagePoints[0];
            }
        } 
        // StopCoroutine with a string stops only coroutines started with that same string, so both
        // calls use the name. This keeps a single tween running toward the newest curPoint.
        StopCoroutine("ByiTweenRoll");
        StartCoroutine("ByiTweenRoll");
    }

    /// <summary>
    /// 按关卡序号卷动
    /// </summary>
    /// <param name="index">指定的卷动位置</param>
    private void RollIndex(int index)
    {
        // Index 2 gives 14043 - 2 × 1700 = 10643, the third page.
        curPoint = pagePoints[0] - scfLevelMove * index;
		StopCoroutine ("ByiTweenRoll");
		StartCoroutine ("ByiTweenRoll");
	}

    /// <summary>
    /// 按钮卷轴Tween动画
    /// </summary>
    /// <returns>The tween roll.</returns>
	IEnumerator ByiTweenRoll()
	{
		do
		{
			// Each frame, iTween.MoveUpdate eases the content's local x toward curPoint over a 1 s
			// time. The loop ends only when x equals curPoint exactly.
			yield return null;
			iTween.MoveUpdate(m_Content.transform.gameObject,
			                  iTween.Hash("x", curPoint, 
			            "time", 1.0f,
			            "islocal", true));
		}
		while (m_Content.transform.localPosition.x != curPoint);
	}

    public void OnSelectLevelRoll(object idx,UIButtonControl button)
    {
        // Nothing happens unless UIButtonHeroLoad has an instance.
        if (UIButtonHeroLoad.m_Instance)
        {
            UIButtonHeroLoad.m_Instance.LoadLevelInfo((int)idx, button);
            ByLevelShowBtnArrow(button.m_Stage);
            // Stages past 10 ending in 1 or 6 map to their page. For 11, 11/5=2 is even, giving
            // 2/2+1=2. For 16, 3 is odd, giving 3-1=2. For 26, 5 gives 5-2=3. A page different
            // from selectButtonIndex is stored and scrolls one page right.
            if (button.m_Stage % 5 == 1 && button.m_Stage > 10)
            {
                int pageIndex = 0;
                int resultIndex = button.m_Stage / 5;
                if (resultIndex % 2 == 1)
                {
                    pageIndex = resultIndex / 2;
                    resultIndex = resultIndex - pageIndex;
                }
                else if(resultIndex %2 == 0)
                {
                    resultIndex = resultIndex/2+1;
                }
                if (resultIndex != selectButtonIndex)
                {
                    selectButtonIndex = resultIndex;
                    BtnRolling(true);  
                } 
            }
            else if (button.m_Stage % 5 == 0)
            {
                // Multiples of 5 map to their page through Round(n/2+0.1), with n the stage
                // divided by 5. For example, 10 gives Round(1.1)=1, 15 gives Round(1.6)=2 and 20
                // gives Round(2.1)=2.
                float indexA = 0f;
                float indexB = button.m_Stage/5;
                if (indexB == 1)
                {
                    indexA = 1;
                }
                indexA = Mathf.Round(indexB / 2f + 0.1f);
             
                if (indexA <selectButtonIndex)
                {
                    // 13000 lies between the first two page positions (14043 and 12343). Content
                    // still at the first page therefore only resets the index to 1 instead of
                    // scrolling further left.
                    if (contentTrans.localPosition.x < 13000f || selectButtonIndex == 2)
                    {
                        selectButtonIndex --;
                        BtnRolling(false);
                    }
                    else
                    {
                        selectButtonIndex = 1;
                    }
                }  
            }
        }
    }
	/// <summary>
	/// 按钮转场卷动
	/// </summary>
	/// <param name="idx">当前关卡</param>
	/// <param name="button">当前按钮</param>
	public void SelectedHero(object idx,UIButtonControl button)
    {
        // Three cases, decided by the lock overlay and the buy flag. A locked, buyable stage picks
        // a tip by coin count. An unlocked stage opens the hero panel. A locked, unbuyable stage
        // only logs.
        if (button.m_LockLevel.activeSelf && button._boolFlagCanBuyThisLevle)
		{
			if (GameData.LoadCoin()>=ButtonToGOLD)                          //解锁关卡
			{
                Tip_UnlockNextLevel.instance.ShowTips();
			}
			else
			{
                Tip_OpenStage_2.instance.ShowTips();
			}
		}
		else if (!button.m_LockLevel.activeSelf) //进入关卡
		{
			if (button.m_beflag)                                             //bool在UIButtonControl内部
			{
                m_ButtonHero.SetActive(true);
                cur_selectobj = button.gameObject;
				// The same three hero buttons are reused for every stage, so listeners added in
				// code for an earlier stage are cleared before adding new ones. Otherwise several
				// stages would start from one click.
				m_Button_Sword.onClick.RemoveAllListeners();
				m_Button_Archer.onClick.RemoveAllListeners();
				m_Button_Wizard.onClick.RemoveAllListeners();
				m_Button_Sword.onClick.AddListener(() => { 
                    // The sword hero needs no purchase, and its button is disabled once clicked.
                    SetButtonDisable(m_Button_Sword); 
                    StartStage(idx);
                }); 
				m_Button_Archer.onClick.AddListener(() => { 
                    // UIShop.SecondHero and ThirdHero set flags 2 and 3 to 1.
                    if (GameData.LoadStageSelectShopHero(2) == 1)
                    {
                        StartStage(idx);
                    }
                    else
                    {
                             Tip_BuyArcherNow.instance.ShowTips();
                    }                	
				}); 
				m_Button_Wizard.onClick.AddListener(() => { 
				  
					if (GameData.LoadStageSelectShopHero(3) == 1)
					{
						StartStage(idx);
					}
					else
					{
                        Tip_BuyWizardNow.instance.ShowTips();
					}
				}); 
			}
		}
		else if (button.m_LockLevel.activeSelf && !button._boolFlagCanBuyThisLevle)
        {
            print("尚未解锁");
        }
	}

    private void SetButtonDisable(Button curButton)
    {
        curButton.interactable = false;
    }

    public void StartStage(object ids)
    {
        SoundManager.Instance.PlayingSound("SE_Key_1002");
		// idx holds the stage number as a boxed int, so the casts unbox it. Stage and mode are
		// saved before the scene load begins.
		GameData.SaveStage((int)ids);
		GameData.SaveStageType((int)GameMode.Adventrue);
		UILoding._instance.LoadTestSence((int)SceNameList.MainScene);
    }

	public void GoNewLevelMouse()
	{
        readTrun = false;
		ResetContextPoint();
		int maxLev = GetMaxLevel();
		int newLev = 0;
		int levListInt = GameData.LoadGoStage();

		ByLevelShowBtnArrow(levListInt);
		if (levListInt > 10)
		{
			// Past the last stage the cursor goes to the last page, so go-stage 41 with 40 stages
			// gives page 4.
			if (levListInt > maxLev)
			{
				newLev = Mathf.CeilToInt(maxLev / 10f);
			}
			else
			{
				newLev = Mathf.CeilToInt(levListInt / 10f);
			}
			
            // Go-stage 23 gives page 3 and RollIndex(2), scrolling to x 10643.
            selectButtonIndex = newLev;
            RollIndex(selectButtonIndex - 1);
		}
        else
        {
            selectButtonIndex = -1;
        }
		// Children are interleaved rather than in stage order, so stages are matched by m_Stage,
		// not by index. A go-stage past the last stage stops on the first pass at child maxLev-1.
		for (int i = 1;i <=maxLev ; i++)                              //当前最大关卡内循环查找关卡
		{
			if (m_Content.transform.GetChild(i-1).GetComponent<UIButtonControl>().m_Stage == levListInt && levListInt <= maxLev)
			{

				UIMouse._instance.MoveToGameObject(contentTrans.GetChild(i-1).gameObject);  //找到当前最大可达关卡移动至此
				break;                                                                   //结束循环
			}
            else if (levListInt > maxLev)
            {

                UIMouse._instance.MoveToGameObject(contentTrans.GetChild(maxLev - 1).gameObject);  //找到当前最大可达关卡移动至此
                break;                                                                   //结束循环
            }
		}
        readTrun = true;
		// GetStarCount adds to the saved total, so the total is zeroed first. Without this, stars
		// would be counted again on every visit.
		GameData.SaveStarSumCount(0);
		GetStarCount();
	}

	public void GoNewLevelUnlock()                            //解锁关卡后的刷新，略有不同
	{
		int levListInt = GameData.LoadGoStage();
		int maxLev = GetMaxLevel();
        for (int i = 1; i <= contentTrans.childCount; i++)      //循环列表查找新增可达关卡
		{
            UIButtonControl btnCtrl = contentTrans.GetChild(i - 1).GetComponent<UIButtonControl>();
			// Only the stage right after the go-stage plays its unlock effect; the state refresh
			// comes after the delay.
			if (btnCtrl.m_Stage == levListInt+1 && levListInt <= maxLev)
			{
                btnCtrl.UnlockEffect();
			}
		}
        Invoke("InvokeGoNewLevleUnlock", m_FreshUnlockDelayTime);
	}

    public void InvokeGoNewLevleUnlock()
    {
        // Restates buttons against the go-stage. The previous stage becomes old, the go-stage
        // becomes new, the next stage becomes locked but buyable, and later stages become locked
        // and unbuyable. Past the last stage, every button gets OldLevel.
        int levListInt = GameData.LoadGoStage();
        int maxLev = GetMaxLevel();
        for (int i = 1; i <= contentTrans.childCount; i++)      //循环列表查找新增可达关卡
        {
            UIButtonControl btnCtrl = contentTrans.GetChild(i - 1).GetComponent<UIButtonControl>();
            if (btnCtrl.m_Stage == levListInt - 1 && levListInt <= maxLev)
            {
                btnCtrl.m_beflag = true;
                btnCtrl.OldLevel(btnCtrl.m_Stage);
            }
            if (btnCtrl.m_Stage == levListInt && levListInt <= maxLev)
            {
                btnCtrl.m_beflag = true;
                btnCtrl.NewLevel();
            }
            if (btnCtrl.m_Stage == levListInt + 1 && levListInt <= maxLev)
            {
                btnCtrl.m_beflag = true;
                btnCtrl.LockLevel();
                btnCtrl.CanBuyThisLevel();
            }
            if (btnCtrl.m_Stage > levListInt + 1 && levListInt <= maxLev)
            {
                btnCtrl.m_beflag = true;
                btnCtrl.LockLevel();
                btnCtrl.CannotBuyThisLevel();
            }
            if (levListInt > maxLev)
            {
                btnCtrl.OldLevel(btnCtrl.m_Stage);
            }
        }
        GameData.SaveStarSumCount(0);
        GetStarCount();
    }
	

    /// <summary>
	/// 显示成就星星总数
	/// </summary>
	public void GetStarCount()
	{
		// Adds one to the saved total for each active star object on each stage button.
		for (int i = 1; i <= contentTrans.childCount; i++)   
		{
            UIButtonControl btnCtrl = contentTrans.GetChild(i - 1).GetComponent<UIButtonControl>();
            if (btnCtrl.m_Star1.activeSelf)
            {
                GameData.SaveStarSumCount(GameData.LoadStarSumCount() + 1);
            }
            if (btnCtrl.m_Star2.activeSelf)
            {
                GameData.SaveStarSumCount(GameData.LoadStarSumCount() + 1);
            }
            if (btnCtrl.m_Star3.activeSelf)
            {
                GameData.SaveStarSumCount(GameData.LoadStarSumCount() + 1);  
            }
		}
        // Each tip appears at most once, because its saved flag is set on first show. It shows
        // only while that hero's lock overlay is still active.
        if (GameData.LoadArcherTip() == 0 && GameData.LoadStarSumCount() >= 60 && m_LockSecond.activeSelf)
        {
            m_TipAutoArcher.SetActive(true);
            GameData.SaveArcherTip(1); 
        }
        if (GameData.LoadWizardTip() == 0 && GameData.LoadStarSumCount() >= 100 && m_LockThird.activeSelf)
        {
            m_TipAutoWizard.SetActive(true);
            GameData.SaveWizardTip(1);
        }
	}


    void LoadLevelButton()
	{
        int maxLev = GetMaxLevel();
		defTrans = m_Content.transform.localPosition.x;
		bool flag = true;
		int levColumn = 0;
		int levPageStart = 0;
        int haveShowLevel = 0;

		Vector3 defButtonPos = new Vector3(1.4f,1.4f,1f);
		// Buttons are created in the order 1, 6, 2, 7, 3, 8, 4, 9, 5, 10, then 11, 16, and so on.
		// Odd passes take i minus the finished columns (3-1=2). Even passes take column+5+page
		// start (1+5+0=6).
		for (int i = 1; i <= maxLev; i++)
		{

			GameObject btn_level = Instantiate(m_Button) as GameObject;
			btn_level.SetActive(true);
			UIButtonControl level = btn_level.GetComponent<UIButtonControl>();  
			if (flag)
			{
				// Each page holds 10 stages: levColumn counts columns and levPageStart adds 10 per full
				// page.
				if (levColumn == 5)
				{
					levPageStart = levPageStart + 10;
					levColumn = 0;
				}
				if (i != 1)
				{
					haveShowLevel = i - levColumn;
				}
				else
				{
					haveShowLevel = 1;
				}
				flag = false;
			}
			else
			{
				levColumn++;
				haveShowLevel = levColumn + 5 + levPageStart;
				flag = true;
			}

			level.m_Stage = haveShowLevel;
			// State follows the go-stage. Lower stages are old, the go-stage is new, the next
			// stage is locked but buyable, and anything beyond is locked and unbuyable.
			int levListInt = GameData.LoadGoStage();
			if (haveShowLevel < levListInt)
			{
				level.m_beflag = true;
				level.OldLevel(haveShowLevel);
			}
			else if (haveShowLevel == levListInt )
			{
				level.m_beflag = true;
				level.NewLevel();
			}
			else if (haveShowLevel == levListInt + 1)
			{
				level.m_beflag = true;
				level.LockLevel();
				level.CanBuyThisLevel();
			}
			else if (haveShowLevel > levListInt + 1)
			{
				level.m_beflag = true;
				level.LockLevel();
				level.CannotBuyThisLevel();
			}


			btn_level.name = "Stage" + haveShowLevel;
			btn_level.transform.SetParent(m_Content.transform);
			btn_level.transform.GetChild(0).GetComponent<Text>().text = haveShowLevel.ToString();
			Button btn = btn_level.GetComponent<Button>();
			btn.transform.localScale = defButtonPos;
			btn.transform.localPosition = Vector3.zero;
			///按钮事件发生

			object idx = haveShowLevel;
            btn_level.GetComponent<UIButtonControl>().onSelect.AddListener(() =>
            {
				OnSelectLevelRoll(idx, level);
			});
			btn.onClick.AddListener(() => {
                SelectedHero(idx,level);
			});
		}
        // Buttons are parented at local zero, and the GridLayoutGroup is enabled only afterwards,
        // so it places them in sibling order.
        m_Content.GetComponent<GridLayoutGroup>().enabled = true;
        UnlockLevelEffect();
	}

   private void UnlockLevelEffect()         //解锁新关卡光效
   {
       int levListInt = GameData.LoadGoStage();
       int maxLev = GetMaxLevel();
       for (int i = 1; i <= contentTrans.childCount; i++)      //循环列表查找新增可达关卡
       {
           UIButtonControl btnCtrl = contentTrans.GetChild(i - 1).GetComponent<UIButtonControl>();
           // The saved effect flag is cleared once the effect plays, so each unlock shows its
           // effect only once.
           if (btnCtrl.m_Stage == levListInt  && levListInt <= maxLev && GameData.LoadUnlockEffect() == 1)
           {
               btnCtrl.UnlockEffect();
               GameData.SaveUnlockEffect(0);
           }
       }
   }

   private void DisplayFirstShow()
   {
       Tip_FirstShow.S_Instance.ShowTips();

   }

   private int GetMaxLevel()
   {
       // Returns the largest configured m_level, or 0 for an empty list. Unlike UIShop's version
       // it starts from 0 on every call.
       int maxLevel = 0;
       for (int i = 0; i < ScreenConfig.s_instance.screenLevel.Count; i++)
       {
           if (ScreenConfig.s_instance.screenLevel[i].m_level > maxLevel)
           {
               maxLevel = ScreenConfig.s_instance.screenLevel[i].m_level;
           }
       }
       return maxLevel;

   }

   void Update()
   {
       // Escape closes only an open hero panel and gives the selection back to the stage button
       // that opened it.
       if (Input.GetKeyDown(KeyCode.Escape) && m_ButtonHero.activeSelf)
       {
           m_ButtonHero.SetActive(false);
           EventSystem.current.SetSelectedGameObject(cur_selectobj);
       }
   }

   void OnGUI()
   {

   }
}
