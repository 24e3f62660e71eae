/*
 * Hands out pooled coins. ShowGold activates the first inactive child or, when none is free,
 * clones child 0 and adds it, so the pool only grows here. num is written to GoldFly before
 * activation, and the coin reports that value when its flight ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldPool : MonoBehaviour
{
    public static GoldPool m_GoldPool;

    public List<GameObject> m_Pool;

    void Start()
    {
        m_GoldPool = this;

        Inti();
    }

    void Inti()
    {
        m_Pool = new List<GameObject>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            m_Pool.Add(transform.GetChild(i).gameObject);
        }
    }

    public void ShowGold(Vector3 pos, int num)
    {
        bool isPool = false;
        for (int i = 0; i < m_Pool.Count; ++i)
        {
            if (!m_Pool[i].activeSelf)
            {
                m_Pool[i].transform.position = new Vector3(pos.x, pos.y, pos.z);
                m_Pool[i].GetComponent<GoldFly>().num = num;
                m_Pool[i].SetActive(true);
                isPool = true;
                break;
            }
        }

        if (!isPool)
        {
            var go = Instantiate(transform.GetChild(0).gameObject) as GameObject;
            go.transform.parent = transform;
            m_Pool.Add(go);
            go.transform.position = new Vector3(pos.x, pos.y, pos.z);
            go.GetComponent<GoldFly>().num = num;
            // Turning it off and on runs OnEnable, which starts the clone's flight.
            go.SetActive(false);
            go.SetActive(true);
        }
    }
}
