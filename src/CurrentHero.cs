using UnityEngine;

/// <summary>
/// The hero fighting in the battle scene: its state and the points the dropped coins fly to.
/// </summary>
public class CurrentHero : MonoBehaviour
{
    public static CurrentHero m_CurrentHero;
    public HeroStateInfo HeroState = new HeroStateInfo();
    /// <summary>Where coins fly while the hero stands in a stage; GoldTarget2 otherwise.</summary>
    public Transform GoldTarget;
    public Transform GoldTarget2;

    void Awake()
    {
        m_CurrentHero = this;
    }

    void Start()
    {
        // The chosen hero attacks with the value of its saved attack level.
        int hero = GameData.LoadCurrentHero();
        HeroState.heroAttr.ATK = HeroValue.m_Instance.GetHeroValueInfo(hero, GameData.LoadHeroAtkLevel(hero)).attack;
    }

    public class HeroStateInfo
    {
        public bool isMove;
        public HeroAttr heroAttr = new HeroAttr();
    }

    public class HeroAttr
    {
        public int ATK;
        /// <summary>Speed of an enemy arrow the hero sends back.</summary>
        public float m_BeFlyArrowSpeed = 8f;
    }
}
