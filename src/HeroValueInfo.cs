/// <summary>
/// One hero at one level: attack, health, and the gold to upgrade from this level to the next.
/// </summary>
public class HeroValueInfo
{
    public int attack;
    public int hp;
    public int upgradedNeedMoney;

    public HeroValueInfo()
    {
    }

    public HeroValueInfo(HeroValueInfo info)
    {
        attack = info.attack;
        hp = info.hp;
        upgradedNeedMoney = info.upgradedNeedMoney;
    }
}
