/*
 * Runs a scripted first-play sequence with guide pauses. Awake picks which hero objects to show
 * from the saved "First" value, and StartFirst fills waittimes and starts the Trigger coroutine
 * chain. Each Trigger pass waits the current step's delay, raises num and runs the next action
 * from aqueue, which is filled outside this class; CheckFirstText can cut a step short through
 * Trigger2. FirstPauseAndShowImg freezes time with a guide that CheckFirstText later clears, and
 * GoHome saves the values that make later runs skip the intro.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class First : MonoBehaviour {
    public GameObject m_Hero;
    public GameObject m_Boss;
    public TextMesh m_HeroDialoge;
    public TextMesh m_BossDialoge;
    public Text m_FirstText;
    public GameObject m_FirstLogin;
    public Animator m_BossOut;
    public GameObject m_HeroHeroHero;
    public GameObject m_Guide1;
    public GameObject m_Guide2;
    public GameObject m_Guide3;
    Animator anim;
    bool isTouch;
    public int num;
    [NonSerialized]
    public bool m_CanSkill;
    [NonSerialized]
    public bool m_CanAtk;
    bool isFirstText;
    bool isFirstText2;
    /// <summary>
    /// Actions run in FIFO order, one per step; only action is invoked, and key just travels with
    /// it.
    /// </summary>
    public Queue<ActionQueue> aqueue = new Queue<ActionQueue> ();
    public struct ActionQueue
    {
        public int key;
        public Action action;
        public ActionQueue (int _key, Action _action)
        {
            key = _key;
            action = _action;
        }
    }

    /// <summary>
    /// Per-step delays in seconds, read at num - 1; the length of 15 also bounds num, so at most 14
    /// queued actions run (num 2 through 15).
    /// </summary>
    float[] waittimes = new float[15];

    public static First m_First;
    bool isSkill;
    void Awake ()
    {
        // LoadFirst stays 0 until GoHome saves 1, so only that first run shows the rescaled
        // m_Hero.
        if (GameData.LoadFirst () != 0) {
            m_Hero.SetActive (false);
            if (GameData.LoadCurrentHero () == 1) {
                m_HeroHeroHero.SetActive (true);
            }
        } else {
            m_Hero.transform.localScale = new Vector3 (8, 0.4f, 3);
            m_Hero.SetActive (true);
        }
        anim = GetComponent<Animator> ();
    }

    void Start ()
    {
        // Set in Start rather than Awake, so First.m_First is null until this object's Start has
        // run.
        m_First = this;
        isTouch = true;
    }

    public void ShowBoss ()
    {
        m_Boss.SetActive (true);
    }

    public void ShowHero ()
    {
        
    }

    public void ShowHeroDialoge (string text)
    {
        m_HeroDialoge.text = text;
        // The TextMesh's grandparent is the bubble root; it is shown here and then passed to
        // SDA.m_C_Action.SetGameObject with 2.5f.
        m_HeroDialoge.gameObject.transform.parent.parent.gameObject.SetActive (true);
        SDA.m_C_Action.SetGameObject (m_HeroDialoge.transform.parent.parent.gameObject.gameObject, false, false, 2.5f);
    }

    public void ShowBossDialoge (string text)
    {
        m_BossDialoge.text = text;
        m_BossDialoge.gameObject.transform.parent.parent.gameObject.SetActive (true);
        SDA.m_C_Action.SetGameObject (
            m_BossDialoge.transform.parent.parent.gameObject.gameObject, 
            false, 
            false, 
            2.5f);
    }

    public void ShowFirstText (string text)
    {
        // The flag stays true while the text is up; the lambda clears it, and CheckFirstText
        // checks it to allow an early skip.
        isFirstText = true;
        m_FirstText.text = text;
        m_FirstText.gameObject.SetActive (true);
        Action action = () => {
            isFirstText = false;
            m_FirstText.gameObject.SetActive (false);
        };
        StartCoroutine (SD.Coroutine (action, 4.5f));
    }


    public void CheckFirstText ()
    {
        if (isFirstText) {
            isFirstText = false;
            m_FirstText.gameObject.SetActive (false);
            // Skipping moves to the next step now through Trigger2 instead of waiting for the
            // timer.
            ChangeIsSkip (true);
        }

        if (isFirstText2) {
            // Only FirstPauseAndShowImg sets isFirstText2, together with timeScale 0; this undoes
            // that pause and hides all three guides.
            Time.timeScale = 1f;
            isFirstText2 = false;
            m_Guide1.SetActive (false);
            m_Guide2.SetActive (false);
            m_Guide3.SetActive (false);
        }
    }

    public void BossOut ()
    {
        Action action = () => {
            m_BossOut.Play ("Evil_out", 0, 0);
        };
        StartCoroutine (SD.Coroutine (action, 2f));   
    }

    public void StartFirst ()
    {
        num = 1;
        // The first Trigger waits waittimes[0] = 1 s, then num becomes 2 and the next wait is
        // waittimes[1] = 5 s.
        waittimes [0] = 1;
        waittimes [1] = 5;
        waittimes [2] = 5;
        waittimes [3] = 2;
        waittimes [4] = 6.7f;
        waittimes [5] = 3f;
        waittimes [6] = 4;
        waittimes [7] = 7f;
        waittimes [8] = 5;
        waittimes [9] = 5;
        waittimes [10] = 5;
        waittimes [11] = 5;
        waittimes [12] = 5;
        waittimes [13] = 1;
        waittimes [14] = 1;
        ChangeIsSkip (false);
    }

    void ChangeIsSkip (bool isSkip)
    {
        if (!isSkip) {
            // The string form of StartCoroutine lets StopCoroutine("Trigger") in Trigger2 cancel
            // the pending wait.
            StartCoroutine ("Trigger", waittimes [num - 1]);
        } else {
            Trigger2 ();
        }
    }

    IEnumerator Trigger (float waittime)
    {
        bool isCan = true;

        // Step 8 waits for isSkill from UseSkill's action; until then a retry with the same
        // waittime goes to SDA.m_C_Action.SetAction.
        if (num == 8) {
            if (isSkill) {
                isCan = true;
            } else {
                isCan = false;
            }
        }

        if (isCan) {
            if (num < waittimes.Length) {
                // WaitForSeconds uses scaled time, so a guide pause with timeScale 0 also holds
                // the script.
                yield return new WaitForSeconds (waittime);
                num += 1;
                // An empty queue ends the chain until ChangeIsSkip is called again.
                if (aqueue.Count > 0) {
                    aqueue.Dequeue ().action ();
                    StartCoroutine ("Trigger", waittimes [num - 1]);
                }
            }
        } else {
            Action action = () => {
                StartCoroutine ("Trigger", waittime);
            };
            SDA.m_C_Action.SetAction (action, 1f, false);
        }
    }

    void Trigger2 ()
    {
        if (num < waittimes.Length) {
            // Stopping first keeps the old wait from also raising num.
            StopCoroutine ("Trigger");
            num += 1;
            aqueue.Dequeue ().action ();
            StartCoroutine ("Trigger", waittimes [num - 1]);
        }
    }

    public void UseSkill ()
    {
        Action action = () => {
            // This action shows guide 2 and sets isSkill, which opens the step 8 gate in Trigger.
            FirstPauseAndShowImg (2);
            isSkill = true;
            m_CanSkill = true;
        };
        SDA.m_C_Action.SetAction (action, 1f, false);
    }

    public void FirstPauseAndShowImg (int type)
    {
        Time.timeScale = 0f;
        isFirstText2 = true;
        if (type == 1) {
            // For type 1, SetAction gets two actions with 11f and 12f: one clears m_CanAtk, the
            // other sets it again and calls this method with type 3, pausing again on guide 3.
            Action action = () => {
                m_CanAtk = false;
            };
            SDA.m_C_Action.SetAction (action, 11f, false);

            Action action2 = () => {
                m_CanAtk = true;
                FirstPauseAndShowImg (3);
            };
            SDA.m_C_Action.SetAction (action2, 12f, false);  
            m_Guide1.SetActive (true);
        }

        if (type == 2) {
            m_Guide2.SetActive (true);    

        }

        if (type == 3) {
            m_Guide3.SetActive (true);    
        }

    }

    public void ShowFirstLogin ()
    {
        m_FirstLogin.SetActive (true);
    }

    public void GoHome ()
    {
        // isTouch makes the save and load happen once; saving First as 1 sends later Awake calls
        // down the skip branch.
        if (isTouch) {
            GameData.SaveRestart (1);
            GameData.SaveFirst (1);
            UILoding._instance.LoadTestSence (0);
            Time.timeScale = 0f;
        }
        isTouch = false;
    }
}
