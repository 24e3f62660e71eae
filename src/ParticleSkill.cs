/*
 * Singleton that shows and hides its first child through Open and Close. Instance is set in Awake
 * but the child is only fetched in Start, so Open or Close must not be called before Start has
 * run.
 */
using UnityEngine;

public class ParticleSkill : MonoBehaviour
{

    public static ParticleSkill Instance;

    GameObject Skill;


    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        Skill = transform.GetChild(0).gameObject;
    }

    public void Open()
    {
        Skill.SetActive(true);
    }

    public void Close()
    {
        Skill.SetActive(false);
    }



}
