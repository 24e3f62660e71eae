/*
 * Tracks which star goals a level run has met and reveals up to three star objects on
 * UIGame.Instance as they are met. Each condition method checks one goal and, the first time it
 * holds, writes its label into m_Text1 (first goal met) or m_Text2 (any later goal) and raises
 * m_HasNewCondition. DisplayStarWhenWin, or the tail of CheckCondition, then uses that flag to
 * move m_StarCount forward by at most one step. Start must run before CheckCondition, because it
 * fetches the Animator that CheckCondition plays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIStarRemind : MonoBehaviour
{
    public Text m_Text1;

    public Text m_Text2;

    /// <summary>
    /// One done flag per goal, so a goal that is already met does not write its label again or
    /// raise m_HasNewCondition again.
    /// </summary>
    private bool m_ScoreDone;

    private bool m_PerfectDone;

    private bool m_GoodPopDone;

    private bool m_BadPopDone;

    private bool m_SkillDone;

    private bool m_MissDone;

    private bool m_TimeDone;

    private bool m_BasePercentDone;

    /// <summary>
    /// Set by any goal the first time it is met and cleared when a star step consumes it, so one
    /// call can advance m_StarCount by at most one step.
    /// </summary>
    private bool m_HasNewCondition;

    /// <summary>
    /// Ranges from 0 to 3: 0 means no goal met yet, 1 is set when the first goal writes m_Text1,
    /// and 2 and 3 are set as the first and second star objects are shown.
    /// </summary>
    private int m_StarCount;

    public static UIStarRemind Instance;

    private Animator m_Animator;

    private void Start()
    {
        // A static handle for other scripts; it is assigned only once Start has run on this
        // component.
        UIStarRemind.Instance = this;
        this.m_Animator = base.GetComponent<Animator>();
    }

    public void NoBadPop(int target, int badPopCount)
    {
        // Only a negative target selects the "no bad pop" goal, so the target != 0 test adds
        // nothing to the check.
        if (target != 0 && badPopCount == 0 && !this.m_BadPopDone && target < 0)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.BadPop();
            }
            else
            {
                this.m_Text2.text = this.BadPop();
            }
            this.m_BadPopDone = true;
            this.m_HasNewCondition = true;
        }
        this.DisplayStarWhenWin();
    }

    public void NoSkill(int target, int skillCount)
    {
        // The skill goal shares m_SkillDone with the skill branch of CheckCondition, which needs a
        // positive target, so a negative target here means "use no skill".
        if (target != 0 && skillCount == 0 && !this.m_SkillDone && target < 0)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.UseSkill(target);
            }
            else
            {
                this.m_Text2.text = this.UseSkill(target);
            }
            this.m_SkillDone = true;
            this.m_HasNewCondition = true;
        }
        this.DisplayStarWhenWin();
    }

    public void NoRevive(int target, int reviveCount)
    {
        // This goal uses UIGame.Instance.m_IsRevive as its done flag rather than a field of this
        // class.
        if (reviveCount == 0 && !UIGame.Instance.m_IsRevive && target < 0)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.UseRevive(target);
            }
            else
            {
                this.m_Text2.text = this.UseRevive(target);
            }
            UIGame.Instance.m_IsRevive = true;
            this.m_HasNewCondition = true;
        }
        this.DisplayStarWhenWin();
    }

    public void NoMiss(int target, int missCount)
    {
        // There is no target test, so any call with missCount 0 meets this goal the first time.
        if (missCount == 0 && !this.m_MissDone)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.Miss(target);
            }
            else
            {
                this.m_Text2.text = this.Miss(target);
            }
            this.m_MissDone = true;
            this.m_HasNewCondition = true;
        }
        this.DisplayStarWhenWin();
    }

    public void PassTime(int timeLimit, int passTime)
    {
        // The goal is met when passTime <= timeLimit, for example a limit of 90 and a pass time of
        // 90.
        if (passTime <= timeLimit && !this.m_TimeDone)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.PathTime(timeLimit);
            }
            else
            {
                this.m_Text2.text = this.PathTime(timeLimit);
            }
            this.m_TimeDone = true;
            this.m_HasNewCondition = true;
        }
        this.DisplayStarWhenWin();
    }

    public void BasePercent(int targetPercent, int hpPercent)
    {
        if (hpPercent >= targetPercent && !this.m_BasePercentDone)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.BaseHpPercent(targetPercent);
            }
            else
            {
                this.m_Text2.text = this.BaseHpPercent(targetPercent);
            }
            this.m_BasePercentDone = true;
            this.m_HasNewCondition = true;
        }
        this.DisplayStarWhenWin();
    }

    /// <summary>
    /// Example: the first goal met sets the count to 1 with the flag raised, so the first block
    /// makes it 2 and shows the first star; the second block then sees a cleared flag and stops.
    /// </summary>
    public void DisplayStarWhenWin()
    {
        if (this.m_StarCount == 1 && this.m_HasNewCondition)
        {
            this.m_StarCount = 2;
            this.m_HasNewCondition = false;
            SDA.m_C_Action.SetGameObject(UIGame.Instance.m_ObjFirstStar, false, true, 0f);
        }
        if (this.m_StarCount == 2 && this.m_HasNewCondition)
        {
            this.m_StarCount = 3;
            this.m_HasNewCondition = false;
            SDA.m_C_Action.SetGameObject(UIGame.Instance.m_ObjSecondStar, false, true, 0f);
        }
        // Once the count is 3, a later new goal calls SetGameObject again without changing the
        // count or clearing the flag.
        if (this.m_StarCount == 3 && this.m_HasNewCondition)
        {
            SDA.m_C_Action.SetGameObject(UIGame.Instance.m_ObjFirstStar, false, true, 0f);
        }
    }

    /// <summary>
    /// A zero target switches off that goal's check. Example: score and perfect goals both met in
    /// one call from count 0 give Text1 for score and Text2 for perfect. The first star step then
    /// moves the count to 2 and clears the flag, so only one star step happens in this call.
    /// </summary>
    public void CheckCondition(int targetScore, int targetPerfect, int targetGoodPop, int targetSkill, int score, int perfectCount, int goodPopCount, int skillCount, int extra)
    {
        if (targetScore != 0 && score >= targetScore && !this.m_ScoreDone)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.Score(targetScore);
            }
            else
            {
                this.m_Text2.text = this.Score(targetScore);
            }
            this.m_ScoreDone = true;
            this.m_HasNewCondition = true;
        }
        if (targetPerfect != 0 && perfectCount >= targetPerfect && !this.m_PerfectDone)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.Perfect(targetPerfect);
            }
            else
            {
                this.m_Text2.text = this.Perfect(targetPerfect);
            }
            this.m_PerfectDone = true;
            this.m_HasNewCondition = true;
        }
        if (targetGoodPop != 0 && goodPopCount >= targetGoodPop && !this.m_GoodPopDone)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.GoodPop(targetGoodPop);
            }
            else
            {
                this.m_Text2.text = this.GoodPop(targetGoodPop);
            }
            this.m_GoodPopDone = true;
            this.m_HasNewCondition = true;
        }
        if (targetSkill != 0 && skillCount >= targetSkill && !this.m_SkillDone && targetSkill > 0)
        {
            if (this.m_StarCount == 0)
            {
                this.m_StarCount = 1;
                this.m_Text1.text = this.UseSkill(targetSkill);
            }
            else
            {
                this.m_Text2.text = this.UseSkill(targetSkill);
            }
            this.m_SkillDone = true;
            this.m_HasNewCondition = true;
        }
        // Unlike DisplayStarWhenWin, these steps also play an Animator state and pass 2f rather
        // than 0f to SetGameObject.
        if (this.m_StarCount == 1 && this.m_HasNewCondition)
        {
            this.m_Animator.Play(Animator.StringToHash("StarRemind 1"));
            this.m_StarCount = 2;
            this.m_HasNewCondition = false;
            SDA.m_C_Action.SetGameObject(UIGame.Instance.m_ObjFirstStar, false, true, 2f);
        }
        if (this.m_StarCount == 2 && this.m_HasNewCondition)
        {
            this.m_Animator.Play(Animator.StringToHash("StarRemind 2"));
            this.m_StarCount = 3;
            this.m_HasNewCondition = false;
            SDA.m_C_Action.SetGameObject(UIGame.Instance.m_ObjSecondStar, false, true, 2f);
        }
    }

    public void ShowThirdStarPlaying()
    {
        // Turns on the star object that matches the current count and moves the count forward.
        // From 0 it raises m_HasNewCondition, so the next DisplayStarWhenWin or CheckCondition
        // call steps the count again. At 3 it turns on the third star and leaves the count as it
        // is.
        Action showStar = () =>
        {
            if (this.m_StarCount == 1)
            {
                UIGame.Instance.m_ObjFirstStar.SetActive(true);
                this.m_StarCount = 2;
                this.m_HasNewCondition = false;
            }
            else if (this.m_StarCount == 2)
            {
                UIGame.Instance.m_ObjSecondStar.SetActive(true);
                this.m_StarCount = 3;
                this.m_HasNewCondition = false;
            }
            else if (this.m_StarCount == 3)
            {
                UIGame.Instance.m_ObjThirdStar.SetActive(true);
            }
            else if (this.m_StarCount == 0)
            {
                UIGame.Instance.m_ObjFirstStar.SetActive(true);
                this.m_StarCount = 1;
                this.m_HasNewCondition = true;
            }
        };
        // The lambda reads m_StarCount when SetAction runs it, not when it is built here.
        SDA.m_C_Action.SetAction(showStar, 0.3f, false);
    }

    private string Score(int score)
    {
        return string.Format("获得{0}分", score);
    }

    private string Perfect(int count)
    {
        return string.Format("获得{0}个Perfect", count);
    }

    private string GoodPop(int count)
    {
        return string.Format("获得{0}个好糖果", count);
    }

    private string BadPop()
    {
        return "无坏糖果";
    }

    /// <summary>
    /// A negative count is the "use no skill" goal from NoSkill and gets fixed text; a positive
    /// count is formatted into the label, as in CheckCondition.
    /// </summary>
    private string UseSkill(int count)
    {
        if (count < 0)
        {
            return "不使用技能";
        }
        return string.Format("使用了{0}次技能", count);
    }

    private string UseRevive(int count)
    {
        return "没有使用复活";
    }

    private string Miss(int count)
    {
        return "没有Miss";
    }

    private string PathTime(int seconds)
    {
        return string.Format("通关时间少于{0}秒", seconds);
    }

    private string BaseHpPercent(int percent)
    {
        // The label carries only the target percentage from BasePercent, not the hpPercent that
        // was measured.
        return string.Format("城堡HP{0}% ", percent);
    }
}
