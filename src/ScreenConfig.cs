using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stages, one row of CSVConfigs/ScreenConfig a stage; the largest m_level is the last stage.
/// </summary>
public class ScreenConfig : MonoBehaviour
{
    public static ScreenConfig s_instance;
    public List<ScreenLevel> screenLevel = new List<ScreenLevel>();

    void Awake()
    {
        s_instance = this;
        foreach (string[] values in CSVHelper.GetRows("ScreenConfig"))
        {
            ScreenLevel info = new ScreenLevel();
            info.m_level = int.Parse(values[0]);
            screenLevel.Add(info);
        }
    }
}

public class ScreenLevel
{
    public int m_level;
}
