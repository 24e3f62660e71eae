using System.Collections.Generic;

/// <summary>
/// One odds row of the prize wheel: a weight per sector, in sector order.
/// </summary>
public class LotteryValueInfo
{
    public List<int> m_ListLottery = new List<int>();
}
