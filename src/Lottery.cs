using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prize wheel's odds from CSVConfigs/Lottery: ten rows, each the weights of the eight
/// sectors, summing to 100.
/// </summary>
public class Lottery : MonoBehaviour
{
    public static Lottery _instance;
    public List<LotteryValueInfo> m_LotteryGlod = new List<LotteryValueInfo>();

    void Awake()
    {
        _instance = this;
        string[] lines = new CSVHelper().GetStrList("Lottery").Split('\n');
        // Line 0 is the header; column 0 is the row number.
        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = lines[i].Trim().Split(',');
            if (values.Length < 9)
                continue;
            LotteryValueInfo info = new LotteryValueInfo();
            for (int j = 1; j < 9; j++)
            {
                info.m_ListLottery.Add(int.Parse(values[j]));
            }
            m_LotteryGlod.Add(info);
        }
    }
}
