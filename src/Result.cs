/*
 * Drives the end-of-level result panel. LoadText records which two of nine goal types the stage
 * uses (m_Index1, m_Index2) and whether each was met, and fills the score, perfect and gold texts.
 * StarShowSecond and StarShowThird then each light a star if their slot's goal was met. ResultStar
 * merges this run with the saved nine-character star record. Play chooses which root panel to
 * show, and each bottom-menu handler runs its action at most once through its m_Can* flag.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;


public class Result : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; StarOne's relay methods reach this panel through it.
    /// </summary>
    public static Result Instance;
    public GameObject m_Root;
    public GameObject m_Root2;
    public GameObject m_Root3;
    public GameObject m_Root4;


    public GameObject m_Star1;

    public GameObject m_Star2;

    public GameObject m_StarEffect_1;
    public GameObject m_StarEffect_2;
    public GameObject m_StarEffect_3;


    public Text m_TextGold;
    public Text m_Score;
    public Text m_Perfect;

    //赢
    public Text m_TextGold_4;
    public Text m_Score_4;
    public Text m_Perfect_4;

    //lose
    public Text m_TextGoldFailed;
    public Text m_ScoreFailed;
    public Text m_PerfectFailed;

    //无尽
    public Text m_EndlessTime;
    public Text m_EndlessScore;



    /// <summary>
    /// Goal slots: 0 means unset, and 1–9 pick a goal in LoadText order (score, perfect, good pop,
    /// bad pop, skill, revive, miss, time, base HP percent).
    /// </summary>
    int m_Index1;
    int m_Index2;
    /// <summary>
    /// Per-goal met flags; this class only ever sets them to true.
    /// </summary>
    bool m_ScoreDone;
    bool m_PerfectDone;
    bool m_GoodPopDone;
    bool m_BadPopDone;
    bool m_SkillDone;
    bool m_ReviveDone;
    bool m_MissDone;
    bool m_TimeDone;
    bool m_BasePercentDone;



    public GameObject m_AllOver;

    public string strNextLevelName;
    public OnPause _OnPause;

    /// <summary>
    /// One-shot guards: a handler runs its action only while its flag is true and then clears it,
    /// so repeated taps do nothing.
    /// </summary>
    bool m_CanBackHome;
    bool m_CanGoToUpdate;
    bool m_CanNextLevel;
    bool m_CanAgain;
    bool m_CanBackToLast;

    /// <summary>
    /// Raised by GetMaxLevel to the highest m_level in ScreenConfig; starts at 0.
    /// </summary>
    int maxLevel;

    void Start()
    {
        Instance = this;

        m_CanAgain = true;
        m_CanGoToUpdate = true;
        m_CanBackHome = true;
        m_CanNextLevel = true;
        m_CanBackToLast = true;
    }

    //inint
    public void LoadText(int targetScore, int targetPerfect, int targetGoodPop, int targetBadPop, int targetSkill, int targetRevive, int targetMiss, int timeLimit, int targetPercent, int score, int perfectCount, int goodPopCount, int badPopCount, int skillCount, int reviveCount, int missCount, int passTime, int hpPercent, int _GetJinbi)
    {

        // temp2 flips to 1 at the first non-zero target, so the first enabled goal in parameter
        // order fills m_Index1 and each later one overwrites m_Index2. Example: non-zero score and
        // miss targets give m_Index1 = 1 and m_Index2 = 7; with three goals, the last one ends up
        // in m_Index2.
        int temp2 = 0;










        // A zero target means the stage does not use this goal.
        if (targetScore != 0)
        {
            if (temp2 == 0)
            {
                temp2 = 1;

                m_Index1 = 1;
            }
            else
            {

                m_Index2 = 1;
            }
            if (score >= targetScore)
            {
                m_ScoreDone = true;
            }


        }
        if (targetPerfect != 0)
        {
            if (temp2 == 0)
            {
                temp2 = 1;

                m_Index1 = 2;
            }
            else
            {

                m_Index2 = 2;
            }
            if (perfectCount >= targetPerfect)
            {
                m_PerfectDone = true;

            }



        }
        if (targetGoodPop != 0)
        {
            if (temp2 == 0)
            {
                temp2 = 1;

                m_Index1 = 3;
            }
            else
            {


                m_Index2 = 3;
            }
            if (goodPopCount >= targetGoodPop)
            {
                m_GoodPopDone = true;
            }


        }
        if (targetBadPop != 0)
        {
            if (temp2 == 0)
            {
                temp2 = 1;

                m_Index1 = 4;
            }
            else
            {

                m_Index2 = 4;
            }
            // Bad pops, revives and misses pass only at a count of zero; their target value just
            // switches the goal on.
            if (badPopCount == 0)
            {
                m_BadPopDone = true;
            }

        }
        if (targetSkill != 0)
        {
            if (temp2 == 0)
            {
                temp2 = 1;
                m_Index1 = 5;
            }
            else
            {

                m_Index2 = 5;
            }
            // The sign of the skill target picks the rule: a positive target needs at least that
            // many uses, and a negative one needs no use at all. Example: target -1 with 0 uses
            // passes, and target 2 with 3 uses passes.
            if (skillCount >= targetSkill && targetSkill > 0)
            {
                m_SkillDone = true;
            }
            else if (skillCount == 0 && targetSkill < 0)
            {
                m_SkillDone = true;
            }



        }
        if (targetRevive != 0)
        {
            if (temp2 == 0)
            {
                temp2 = 1;
                m_Index1 = 6;
            }
            else
            {


                m_Index2 = 6;
            }
            if (reviveCount == 0)
            {
                m_ReviveDone = true;
            }


        }
        if (targetMiss != 0)
        {
            if (temp2 == 0)
            {
                temp2 = 1;

                m_Index1 = 7;
            }
            else
            {


                m_Index2 = 7;
            }
            if (missCount == 0)
            {
                m_MissDone = true;
            }




        }
        if (timeLimit != 0)
        {
            if (temp2 == 0)
            {
                temp2 = 1;
                m_Index1 = 8;
            }
            else
            {


                m_Index2 = 8;
            }
            // The limit is inclusive: passTime 60 against timeLimit 60 passes.
            if (passTime <= timeLimit)
            {
                m_TimeDone = true;
            }

        }
        if (targetPercent != 0)
        {
            if (temp2 == 0)
            {
                temp2 = 1;
                m_Index1 = 9;
            }
            else
            {

                m_Index2 = 9;
            }
            if (hpPercent >= targetPercent)
            {
                m_BasePercentDone = true;
            }

        }

        // Both the plain texts and the _4 texts get the same values; the Failed and endless texts
        // are not touched here.
        m_Score.text = score.ToString();


        m_Perfect.text = perfectCount.ToString();

        m_TextGold.text = _GetJinbi.ToString();

        m_TextGold_4.text = _GetJinbi.ToString();
        m_Score_4.text = score.ToString();
        m_Perfect_4.text = perfectCount.ToString();


    }


    /// <summary>
    /// These build the goal description texts, one formatter per goal type.
    /// </summary>
    string Perfect(int _perfect)
    {
        return string.Format("获得{0}个Perfect", _perfect);
    }

    string GoodPop(int _goodPop)
    {
        return string.Format("获得{0}个好糖果", _goodPop);
    }

    string BadPop()
    {
        return "无坏糖果";
    }

    string Score(int _score)
    {
        return string.Format("获得{0}分", _score);
    }

    string UseSkill(int _useSkill)
    {
        if (_useSkill < 0)
            return "不使用技能";
        else
            return string.Format("使用{0}次技能", _useSkill);
    }

    string UseRevive(int _UserRevive)
    {
        return "没有使用复活";
    }

    string Miss(int _Miss)
    {
        return "没有Miss";
    }

    string PassTime(int _PassTime)
    {
        return string.Format("通关时间少于{0}秒", _PassTime);
    }

    string BaseHpPercent(int _BaseHpPercent)
    {
        return string.Format("城堡HP{0}% ", _BaseHpPercent);
    }



    //第一颗星
    public void StarShowSecond()
    {
        // The star lights only if the goal in slot m_Index1 was met; with m_Index1 at 0 no branch
        // matches and the star stays dark.
        bool open = false;

        if (m_Index1 == 1)
        {
            if (m_ScoreDone)
            {
                open = true;
            }

        }
        if (m_Index1 == 2)
        {
            if (m_PerfectDone)
            {
                open = true;
            }

        }
        if (m_Index1 == 3)
        {
            if (m_GoodPopDone)
            {
                open = true;
            }

        }
        if (m_Index1 == 4)
        {
            if (m_BadPopDone)
            {
                open = true;
            }

        }
        if (m_Index1 == 5)
        {

            if (m_SkillDone)
            {
                open = true;

            }

        }
        if (m_Index1 == 6)
        {
            if (m_ReviveDone)
            {
                open = true;
            }

        }
        if (m_Index1 == 7)
        {
            if (m_MissDone)
            {
                open = true;
            }

        }
        if (m_Index1 == 8)
        {
            if (m_TimeDone)
            {
                open = true;
            }

        }
        if (m_Index1 == 9)
        {
            if (m_BasePercentDone)
            {
                open = true;
            }

        }



        if (open)
        {
            // Enabling the Animator starts the star animation, and the lambda that activates
            // m_StarEffect_2 goes to SDA.m_C_Action.SetAction with 0.15.
            m_Star1.GetComponent<Animator>().enabled = true;


            System.Action _Action = () =>
            {
                m_StarEffect_2.SetActive(true);
            };
            SDA.m_C_Action.SetAction(_Action, 0.15f, true);


        }

    }


    //启动第二颗星星
    public void StarShowThird()
    {
        // Same check as StarShowSecond but for slot m_Index2, driving m_Star2 and m_StarEffect_3
        // with 0.1.
        bool open = false;

        if (m_Index2 == 1)
        {
            if (m_ScoreDone)
            {
                open = true;
            }

        }
        if (m_Index2 == 2)
        {
            if (m_PerfectDone)
            {
                open = true;
            }

        }
        if (m_Index2 == 3)
        {
            if (m_GoodPopDone)
            {
                open = true;
            }

        }
        if (m_Index2 == 4)
        {
            if (m_BadPopDone)
            {
                open = true;
            }

        }
        if (m_Index2 == 5)
        {

            if (m_SkillDone)
            {
                open = true;

            }

        }
        if (m_Index2 == 6)
        {
            if (m_ReviveDone)
            {
                open = true;
            }

        }
        if (m_Index2 == 7)
        {
            if (m_MissDone)
            {
                open = true;
            }

        }
        if (m_Index2 == 8)
        {
            if (m_TimeDone)
            {
                open = true;
            }

        }
        if (m_Index2 == 9)
        {
            if (m_BasePercentDone)
            {
                open = true;
            }

        }

        if (open)
        {
            m_Star2.GetComponent<Animator>().enabled = true;
            System.Action _Action = () =>
            {
                m_StarEffect_3.SetActive(true);
            };
            SDA.m_C_Action.SetAction(_Action, 0.1f, true);



        }
    }


    public void ShowHitResult(GameObject _Text)
    {
        // The state is played by name hash, so the Animator on _Text needs a state named
        // "RateResult 1".
        _Text.GetComponent<Animator>().Play(Animator.StringToHash("RateResult 1"));

    }

    //计算本关的星星记录
    public string ResultStar()
    {
        // Each Rest* holds one digit of the nine-character star record, in goal order 1–9.
        string RestOne = "0";
        string RestTwo = "0";
        string RestThr = "0";
        string RestFor = "0";
        string RestFiv = "0";
        string RestSix = "0";
        string RestSen = "0";
        string RestEight = "0";
        string RestNie = "0";



        // This is the saved record for the current stage; an empty record is treated as all goals
        // unmet.
        string _Value = GameData.LoadStageStar(GameData.LoadStage());

        if (_Value.Equals(string.Empty))
        {
            _Value = "000000000";
        }

        // A digit becomes "1" if its goal was met this run or is already "1" in the saved record.
        // Digits of goals in neither slot come out "0". Example: saved "000000100", m_Index1 = 1
        // with score met, and m_Index2 = 7 unmet gives "100000100".
        if (m_Index1 == 1)
        {
            if (m_ScoreDone)
            {
                RestOne = "1";
            }
            else
            {
                if (_Value[0] == '1')
                {
                    RestOne = "1";
                }

            }

        }
        if (m_Index1 == 2)
        {
            if (m_PerfectDone)
            {
                RestTwo = "1";
            }
            else
            {
                if (_Value[1] == '1')
                {
                    RestTwo = "1";
                }

            }

        }
        if (m_Index1 == 3)
        {
            if (m_GoodPopDone)
            {

                RestThr = "1";
            }
            else
            {
                if (_Value[2] == '1')
                {
                    RestThr = "1";
                }

            }

        }
        if (m_Index1 == 4)
        {
            if (m_BadPopDone)
            {
                RestFor = "1";
            }
            else
            {
                if (_Value[3] == '1')
                {
                    RestFor = "1";
                }

            }

        }
        if (m_Index1 == 5)
        {

            if (m_SkillDone)
            {

                RestFiv = "1";
            }
            else
            {
                if (_Value[4] == '1')
                {
                    RestFiv = "1";
                }

            }

        }
        if (m_Index1 == 6)
        {
            if (m_ReviveDone)
            {
                RestSix = "1";
            }
            else
            {
                if (_Value[5] == '1')
                {
                    RestSix = "1";
                }

            }

        }
        if (m_Index1 == 7)
        {
            if (m_MissDone)
            {
                RestSen = "1";
            }
            else
            {
                if (_Value[6] == '1')
                {
                    RestSen = "1";
                }

            }

        }
        if (m_Index1 == 8)
        {
            if (m_TimeDone)
            {
                RestEight = "1";
            }
            else
            {
                if (_Value[7] == '1')
                {
                    RestEight = "1";
                }

            }

        }
        if (m_Index1 == 9)
        {

            if (m_BasePercentDone)
            {

                RestNie = "1";
            }
            else
            {
                if (_Value[8] == '1')
                {
                    RestNie = "1";
                }
            }

        }
        if (m_Index2 == 1)
        {
            if (m_ScoreDone)
            {
                RestOne = "1";
            }
            else
            {
                if (_Value[0] == '1')
                {
                    RestOne = "1";
                }

            }

        }
        if (m_Index2 == 2)
        {
            if (m_PerfectDone)
            {
                RestTwo = "1";
            }
            else
            {
                if (_Value[1] == '1')
                {
                    RestTwo = "1";
                }

            }

        }
        if (m_Index2 == 3)
        {
            if (m_GoodPopDone)
            {

                RestThr = "1";
            }
            else
            {
                if (_Value[2] == '1')
                {
                    RestThr = "1";
                }

            }

        }
        if (m_Index2 == 4)
        {
            if (m_BadPopDone)
            {
                RestFor = "1";
            }
            else
            {
                if (_Value[3] == '1')
                {
                    RestFor = "1";
                }

            }

        }
        if (m_Index2 == 5)
        {

            if (m_SkillDone)
            {

                RestFiv = "1";
            }
            else
            {
                if (_Value[4] == '1')
                {
                    RestFiv = "1";
                }

            }

        }
        if (m_Index2 == 6)
        {
            if (m_ReviveDone)
            {
                RestSix = "1";
            }
            else
            {
                if (_Value[5] == '1')
                {
                    RestSix = "1";
                }

            }

        }
        if (m_Index2 == 7)
        {
            if (m_MissDone)
            {
                RestSen = "1";
            }
            else
            {
                if (_Value[6] == '1')
                {
                    RestSen = "1";
                }

            }

        }
        if (m_Index2 == 8)
        {
            if (m_TimeDone)
            {
                RestEight = "1";
            }
            else
            {
                if (_Value[7] == '1')
                {
                    RestEight = "1";
                }

            }

        }
        if (m_Index2 == 9)
        {

            if (m_BasePercentDone)
            {

                RestNie = "1";
            }
            else
            {
                if (_Value[8] == '1')
                {
                    RestNie = "1";
                }
            }

        }

        return RestOne + RestTwo + RestThr + RestFor + RestFiv + RestSix + RestSen + RestEight + RestNie;

    }



    // -------------------------------------------------------------
    public void ScoreShine()
    {
        // Passes the same value as both the start and end arguments of UIGame.StartShine with 0.4,
        // then plays a UI sound.
        int temp = UIGame.Instance._Score;
        UIGame.Instance.StartShine(m_Score, temp, temp, 0.4f);
        SoundManager.Instance.PlayingSound("SE_Ui_1002");


    }

    public void PerfectShine()
    {
        int temp = UIGame.Instance._Combo;
        UIGame.Instance.StartShine(m_Perfect, temp, temp, 0.4f);
        SoundManager.Instance.PlayingSound("SE_Ui_1002");


    }

    public void GoldShine()
    {
        int temp = UIGame.Instance._Gold;
        UIGame.Instance.StartShine(m_TextGold, temp, temp, 0.4f);
        SoundManager.Instance.PlayingSound("SE_Ui_1002");

    }
    // -------------------------------------------------------------

    public void PlayStar()
    {

        SoundManager.Instance.PlayingSound("SE_Ui_1001");

    }

    public void SetEndlessResult(string _Score, string _Time)
    {
        m_EndlessScore.text = _Score;
        m_EndlessTime.text = _Time;

    }

    public void Play(bool _IsWin)
    {
        GetMaxLevel();
        // Endless mode shows m_Root3 whatever _IsWin is. Otherwise a win on the highest stage
        // shows m_Root4, any other win shows m_Root, and a loss shows m_Root2 with the IsLoser
        // animator flag set.
        if (GameData.LoadStageType() == (int)GameMode.Endless)
        {
            m_Root3.SetActive(true);
            SoundManager.Instance.PlayBGM("SE_Ui_1006", false);

        }
        else if (_IsWin)
        {
            if (GameData.LoadStage() == maxLevel)
            {
                m_Root4.SetActive(true);
            }
            else
            {
                m_Root.SetActive(true);

            }
            m_StarEffect_1.SetActive(true);
            SoundManager.Instance.PlayBGM("SE_Ui_1006", false);


        }
        else
        {
            m_Root2.SetActive(true);
            SoundManager.Instance.PlayBGM("SE_Ui_1007", false);
            m_Root2.GetComponent<Animator>().SetBool("IsLoser", true);

        }

    }

    void GetMaxLevel()
    {
        // Takes the largest m_level in ScreenConfig's screenLevel list; maxLevel is not reset
        // between calls, so it can only rise.
        for (int i = 0; i < ScreenConfig.s_instance.screenLevel.Count; i++)
        {
            if (ScreenConfig.s_instance.screenLevel[i].m_level > maxLevel)
            {
                maxLevel = ScreenConfig.s_instance.screenLevel[i].m_level;
            }
        }
    }


    /// <summary>
    /// 底部菜单点击“下一关”
    /// </summary>
    public void BeNextLevel()
    {
        GetMaxLevel();

        _OnPause = () =>
        {
            // Advances only if the next stage exists and does not exceed GameData.LoadGoStage;
            // otherwise it loads the scene named strNextLevelName. Example: stage 5, maxLevel 10
            // and LoadGoStage 5 give 6 > 5, so the scene loads.
            if (GameData.LoadStage() + 1 <= maxLevel && GameData.LoadStage() + 1 <= GameData.LoadGoStage())
            {

                GameData.SaveStage(GameData.LoadStage() + 1);

                UIGame.Instance.IntiStage(1);

                StopClick();

            }
            else
            {
                Application.LoadLevel(strNextLevelName);
                SoundManager.Instance.PlayBGM("BG_Ui_1004", true);
            }


        };

        // The lambda is rebuilt on every call but runs only on the first, because m_CanNextLevel
        // is cleared right after.
        if (m_CanNextLevel && _OnPause != null)
        {
            _OnPause();
        }
        m_CanNextLevel = false;



    }

    /// <summary>
    /// 最后一关点击“完成”
    /// </summary>
    public void TheEnd()
    {
        // Unlike the other handlers, this one has no one-shot flag and does not call StopClick.
        _OnPause = delegate
        {

            {
                GameData.SaveRestart(1);

                UIGame.Instance.IntiStage(0);
            }
        };

        if (_OnPause != null)
        {
            _OnPause();
        }
    }

    /// <summary>
    /// Delegate type of the pending menu action stored in _OnPause.
    /// </summary>
    public delegate void OnPause();

    /// <summary>
    /// 底部菜单点击“回到主页面”
    /// </summary>
    public void BackHome()
    {
        _OnPause = () =>
        {
            GameData.SaveRestart(1);
            UIGame.Instance.IntiStage(0);
            SoundManager.Instance.PlayBGM("BG_Ui_1002", true);
            GameData.SaveUIName(UIName.m_StageSelect);
            StopClick();
        };

        if (m_CanBackHome && _OnPause != null)
        {
            _OnPause();
        }
        m_CanBackHome = false;
    }

    /// <summary>
    /// 底部菜单点击“回到试炼场”
    /// </summary>
    public void BackToLast()
    {
        _OnPause = () =>
        {
            GameData.SaveRestart(1);
            GameData.SaveBackEndless(1);
            UIGame.Instance.IntiStage(0);
            SoundManager.Instance.PlayBGM("BG_Ui_1002", true);
            StopClick();
        };

        if (m_CanBackToLast && _OnPause != null)
        {
            _OnPause();
        }
        m_CanBackToLast = false;
    }

    /// <summary>
    /// 底部菜单点击“再次挑战”
    /// </summary>
    public void Again()
    {
        _OnPause = () =>
        {
            UIGame.Instance.IntiStage(1);
            StopClick();
        };

        if (m_CanAgain && _OnPause != null)
        {
            _OnPause();
        }
        m_CanAgain = false;
    }


    /// <summary>
    /// 底部菜单点击“更新装备”
    /// </summary>
    public void ResultGoToUpdateOnClick()
    {
        _OnPause = () =>
        {
            GameData.SaveRestart(1);
            GameData.SaveBackUpdate(1);
            UIGame.Instance.IntiStage(0);
            SoundManager.Instance.PlayBGM("BG_Ui_1002", true);
            StopClick();
        };

        if (m_CanGoToUpdate && _OnPause != null)
        {
            _OnPause();
        }
        m_CanGoToUpdate = false;
    }

    public void StopClick()
    {
        // Disables the StandaloneInputModuleTwo on the object named "EventSystem", so the UI takes
        // no further input after a menu choice.
        GameObject.Find("EventSystem").GetComponent<StandaloneInputModuleTwo>().enabled = false;
    }



}
