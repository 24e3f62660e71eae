using System;
using UnityEngine;

/// <summary>
/// Calls m_OnEnable each time this object is shown.
/// </summary>
public class OnEnableOrOnDisable : MonoBehaviour
{
    public Action m_OnEnable;

    void OnEnable()
    {
        // Nothing is assigned yet the first time the object wakes.
        if (m_OnEnable != null)
        {
            m_OnEnable();
        }
    }
}
