using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The castle's health and upgrade price per level from CSVConfigs/PrincessValue; princess[0] is
/// level 1.
/// </summary>
public class PrincessValue : MonoBehaviour
{
    public static PrincessValue Instance;
    public List<PrincessValueInfo> princess = new List<PrincessValueInfo>();

    void Awake()
    {
        Instance = this;
        // Columns: level,currentMaxHpVal,upgradedNeedMoney.
        foreach (string[] values in CSVHelper.GetRows("PrincessValue"))
        {
            PrincessValueInfo info = new PrincessValueInfo();
            info.currentMaxHpVal = int.Parse(values[1]);
            info.upgradedNeedMoney = int.Parse(values[2]);
            princess.Add(info);
        }
    }
}

public class PrincessValueInfo
{
    public int currentMaxHpVal;
    public int upgradedNeedMoney;
}
