/*
 * Singleton that briefly shows the curve-animated effect on its first child. PlayParticles
 * activates it, sets m_FloatTime to 0.5 and hides it again one second later.
 */
using UnityEngine;

public class NcSkill : MonoBehaviour
{
    public static NcSkill Instance;

    NcCurveAnimation ncSkill;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        ncSkill = transform.GetChild(0).GetComponent<NcCurveAnimation>();
    }


    public void PlayParticles()
    {
        ncSkill.gameObject.SetActive(true);
        ncSkill.m_FloatTime = 0.5f;



        // Invoke looks the method up by name, so renaming InvokePlayParticle silently stops the
        // hide.
        Invoke("InvokePlayParticle", 1f);
    }

    void InvokePlayParticle()
    {
        ncSkill.gameObject.SetActive(false);
    }

}
