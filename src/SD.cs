using System;
using System.Collections;
using UnityEngine;

public static class SD
{
    /// <summary>
    /// For StartCoroutine: waits delay seconds of scaled time, then runs action.
    /// </summary>
    public static IEnumerator Coroutine(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
