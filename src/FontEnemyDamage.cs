/*
 * Shows floating damage numbers from a pool of child objects collected in Start. ShowHpFont reuses
 * the first inactive entry or, when all are busy, clones child 0 and keeps it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FontEnemyDamage : MonoBehaviour {
    public static FontEnemyDamage m_FontEnemyDamage;
    public List<GameObject> m_Pool;

    void Start () {
        m_FontEnemyDamage = this;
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

    public void ShowHpFont(string damage, Vector3 pos)
    {

        bool isPool = false;
        for (int i = 0; i < m_Pool.Count; ++i)
        {
            if (!m_Pool[i].activeSelf)
            {
                // The TextMesh sits two levels below the entry; damage "25" is shown as "-25".
                m_Pool[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = "-" + damage;
                m_Pool[i].transform.position = new Vector3(pos.x, pos.y, pos.z);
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
            go.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = "-" + damage;
            go.transform.position = new Vector3(pos.x, pos.y, transform.position.z);
            // Turning it off and on puts the clone through enable again, whatever child 0's active
            // state was.
            go.SetActive(false);
            go.SetActive(true);
        }
    }
}
