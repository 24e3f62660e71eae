using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each stage's star goals from CSVConfigs/StageStar; m_Infos[0] is stage 1. A goal of 0 is not
/// used; -1 on BadPop, UseSkill, UseRevive or Miss means "none of them".
/// </summary>
public class StageStar : MonoBehaviour
{
    public static StageStar m_Instance;
    public List<StageStarInfo> m_Infos = new List<StageStarInfo>();

    void Awake()
    {
        m_Instance = this;
        // Column 0 is the stage.
        foreach (string[] values in CSVHelper.GetRows("StageStar"))
        {
            StageStarInfo info = new StageStarInfo();
            info.m_Score = int.Parse(values[1]);
            info.m_Perfect = int.Parse(values[2]);
            info.m_GoodPop = int.Parse(values[3]);
            info.m_BadPop = int.Parse(values[4]);
            info.m_UseSkill = int.Parse(values[5]);
            info.m_UseRevive = int.Parse(values[6]);
            info.m_Miss = int.Parse(values[7]);
            info.m_PassTime = int.Parse(values[8]);
            info.m_BaseHpPercent = int.Parse(values[9]);
            m_Infos.Add(info);
        }
    }
}

public class StageStarInfo
{
    public int m_Score;
    public int m_Perfect;
    public int m_GoodPop;
    public int m_BadPop;
    public int m_UseSkill;
    public int m_UseRevive;
    public int m_Miss;
    public int m_PassTime;
    public int m_BaseHpPercent;
}
