using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The three heroes' values per level from CSVConfigs/HeroValue (hero,level,attack,hp,
/// upgradedNeedMoney); a hero's row count is its highest level.
/// </summary>
public class HeroValue : MonoBehaviour
{
    public static HeroValue m_Instance;
    public List<HeroValueInfo> arryHero_1 = new List<HeroValueInfo>();
    public List<HeroValueInfo> arryHero_2 = new List<HeroValueInfo>();
    public List<HeroValueInfo> arryHero_3 = new List<HeroValueInfo>();

    void Awake()
    {
        m_Instance = this;
        // Rows are in level order.
        foreach (string[] values in CSVHelper.GetRows("HeroValue"))
        {
            HeroValueInfo info = new HeroValueInfo();
            info.attack = int.Parse(values[2]);
            info.hp = int.Parse(values[3]);
            info.upgradedNeedMoney = int.Parse(values[4]);
            GetHeroList(int.Parse(values[0])).Add(info);
        }
    }

    List<HeroValueInfo> GetHeroList(int hero)
    {
        if (hero == 2)
            return arryHero_2;
        if (hero == 3)
            return arryHero_3;
        return arryHero_1;
    }

    /// <summary>
    /// Levels start at 1, so level 1 is the hero's first row.
    /// </summary>
    public HeroValueInfo GetHeroValueInfo(int hero, int level)
    {
        return GetHeroList(hero)[level - 1];
    }
}
