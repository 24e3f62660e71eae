/*
 * Holds the Text used to show the total skill count; Start and Update are empty, so this component
 * never writes to m_SuperSkillCount itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 总技能显示
/// </summary>
public class SuperSkillCount : MonoBehaviour
{
    public Text m_SuperSkillCount;



    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


}
