using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle scene controller: the battle's counts, gold and star objects, leaving or restarting the
/// stage, counting labels, and starting the tutorial on the first run.
/// </summary>
public class UIGame : MonoBehaviour
{
    public static UIGame Instance;
    public GameObject m_CursorHand;
    public GameObject m_ObjFirstStar;
    public GameObject m_ObjSecondStar;
    public GameObject m_ObjThirdStar;
    public Text m_TextGold;//战斗中获得的金币

    public int m_PerfectNumber;
    public int m_GreatNumber;
    public int m_NiceNumber;
    public int m_GoodNumber;
    public int m_FailNumber;
    public bool m_CanPause = true;
    public bool m_IsRevive;

    public int _Score;
    public int _Combo;
    public int _Gold;//战斗中获得的金币

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // First.m_First is set in First's Start, so the tutorial is queued once every Start of
        // the scene has run.
        if (GameData.LoadFirst() == 0)
        {
            Invoke("QueueFirst", 0f);
        }
    }

    /// <summary>
    /// 0 goes home to the menu scene, 1 plays the stage again; both through the loading screen,
    /// with time running again after a pause.
    /// </summary>
    public void IntiStage(int scene)
    {
        Time.timeScale = 1f;
        UILoding._instance.LoadTestSence(scene);
    }

    /// <summary>
    /// Counts the label from one number to the other over time seconds of real time, so it also
    /// runs on the paused result screen.
    /// </summary>
    public void StartShine(Text text, int from, int to, float time)
    {
        StartCoroutine(Shine(text, from, to, time));
    }

    IEnumerator Shine(Text text, int from, int to, float time)
    {
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startTime < time)
        {
            text.text = ((int)(from + (to - from) * (Time.realtimeSinceStartup - startTime) / time)).ToString();
            yield return null;
        }
        text.text = to.ToString();
    }

    /// <summary>
    /// A landed coin: adds its amount to the battle's gold and counts the gold label up to it.
    /// </summary>
    public void StartGoldShine(int num)
    {
        int oldGold = _Gold;
        _Gold += num;
        StartShine(m_TextGold, oldGold, _Gold, 0.4f);
    }

    /// <summary>
    /// The tutorial's steps in the order of First's waits: the boss comes and talks, leaves, the
    /// monsters come, guide 1 (guide 3 follows from it), the skill with guide 2 (step 8 waits for
    /// it), hints, and the login panel whose button goes home.
    /// </summary>
    void QueueFirst()
    {
        First first = First.m_First;
        Action[] steps = {
            first.ShowBoss,
            () => first.ShowBossDialoge("国王的零食归我了！"),
            () => first.ShowHeroDialoge("休想！快还回来！"),
            first.BossOut,
            () => first.ShowHeroDialoge("怪物来了，保护城堡！"),
            () => first.FirstPauseAndShowImg(1),
            first.UseSkill,
            () => first.ShowHeroDialoge("看我的厉害！"),
            () => first.ShowFirstText("看准时机出手，Perfect得分最高！"),
            () => first.ShowFirstText("打败怪物会掉金币，金币可以升级英雄"),
            () => first.ShowHeroDialoge("还有更多怪物！"),
            () => first.ShowFirstText("守住城堡，打败所有怪物就能过关！"),
            () => first.ShowHeroDialoge("城堡守住了！"),
            first.ShowFirstLogin
        };
        for (int i = 0; i < steps.Length; i++)
        {
            first.aqueue.Enqueue(new First.ActionQueue(i + 1, steps[i]));
        }
        first.StartFirst();
    }
}
