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
        string[] lines = new CSVHelper().GetStrList("ScreenConfig").Split('\n');
        // Line 0 is the header.
        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = lines[i].Trim().Split(',');
            if (values[0] == string.Empty)
                continue;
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
