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
        // Column 0 is the row number.
        foreach (string[] values in CSVHelper.GetRows("Lottery"))
        {
            LotteryValueInfo info = new LotteryValueInfo();
            for (int j = 1; j < 9; j++)
            {
                info.m_ListLottery.Add(int.Parse(values[j]));
            }
            m_LotteryGlod.Add(info);
        }
    }
}
