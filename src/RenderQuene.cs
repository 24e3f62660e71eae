/*
 * Sets its renderer's material render queue to m_renderQueue once, at Start.
 */
using UnityEngine;

public class RenderQuene : MonoBehaviour
{

    public int m_renderQueue=4000;

    // Use this for initialization
    void Start()
    {
        // Reading material rather than sharedMaterial gives this object its own material instance,
        // so other objects using the asset keep their queue.
        renderer.material.renderQueue = m_renderQueue;
    }

}
