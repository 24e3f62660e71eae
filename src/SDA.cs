using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs delayed actions for scripts of the battle scene, on scaled time or, with
/// ignoreTimeScale, on real time so they also fire while the game is paused.
/// </summary>
public class SDA : MonoBehaviour
{
    public static SDA m_C_Action;

    void Awake()
    {
        m_C_Action = this;
    }

    public void SetAction(Action action, float delay, bool ignoreTimeScale)
    {
        StartCoroutine(DelayAction(action, delay, ignoreTimeScale));
    }

    /// <summary>
    /// Shows (active true) or hides the object after delay seconds.
    /// </summary>
    public void SetGameObject(GameObject go, bool ignoreTimeScale, bool active, float delay)
    {
        SetAction(() => { go.SetActive(active); }, delay, ignoreTimeScale);
    }

    IEnumerator DelayAction(Action action, float delay, bool ignoreTimeScale)
    {
        if (ignoreTimeScale)
        {
            float endTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < endTime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delay);
        }
        action();
    }
}
