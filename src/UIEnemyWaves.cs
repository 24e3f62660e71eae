/*
 * Updates the in-battle wave display and plays wave warning animations. Start publishes the
 * component through the static Instance, so callers can reach it only after Start has run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIEnemyWaves : MonoBehaviour
{
    public static UIEnemyWaves Instance;
    public Text m_Right, m_Left, m_EndlessWave;//显示的数值
    public GameObject m_Head;
    public float m_ShowHeadAndWarnTime;
    Animator anim;
    void Start()
    {
        Instance = this;
        anim = GetComponent<Animator>();
    }
    public void ShowEnemyWave(int leftcount,int rightcount,int endlesswave)
    {
        // Any mode other than Adventrue writes only the endless label, leaving the two side
        // counters unchanged.
        if (GameData.LoadStageType() == (int)GameMode.Adventrue)
        {
            m_Right.text = rightcount.ToString();
            m_Left.text = leftcount.ToString();
        }
        else
        {
            m_EndlessWave.text = endlesswave.ToString();
        }
    }
    public void ShowHeadAndWarn(bool IfPlayHeadAnim,int TheWaveType)
    {
        if (IfPlayHeadAnim)
        {
            m_Head.SetActive(true);
        }
        else
        {
            m_Head.SetActive(false);
        }
        StartCoroutine(WaitPlayAnim(TheWaveType, m_ShowHeadAndWarnTime));
         
    }
    /// <summary>
    /// Waits the given seconds, then restarts the matching clip from its beginning on layer 0; wave
    /// types other than 1 or 2 play nothing.
    /// </summary>
    IEnumerator WaitPlayAnim(int TheWaveType,float sec)
    {
        yield return new WaitForSeconds(sec);
        if (TheWaveType == 1)
        {
            anim.Play(Animator.StringToHash("NormalWaveTips"), 0, 0); 
        }
        else if (TheWaveType == 2)
        {
            anim.Play(Animator.StringToHash("EliteWaveTips"), 0, 0); 
        }
    }
}
