/*
 * Collects hit targets through trigger contact. OnTriggerEnter records enemies and arrows whose
 * colliders enter, and Atk applies the current hero's attack to every recorded enemy and rebounds
 * every recorded arrow. The lists are created in Start and emptied in OnEnable, so a re-enabled
 * object starts without stale targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Mastersocket : MonoBehaviour
{
    [NonSerialized]
    public List<Enemy> Enemys;

	[NonSerialized]
	public List<Arrow> Arrows;

    Enemy enemy;

    Arrow arrow;


	void Start() {

        Enemys = new List<Enemy>();

		Arrows = new List<Arrow>();
    }

    void OnEnable()
    {
		// Null checks are needed because OnEnable runs before Start on first activation, when the
		// lists do not exist yet.
		if(Enemys!=null) Enemys.Clear();
		if(Arrows!=null) Arrows.Clear();
    }

    //碰撞监听器
    public void OnTriggerEnter(Collider other)
    {
        // For "MonsterLong" colliders the Enemy component sits on the parent transform, not on the
        // collider object itself.
        if (other.CompareTag ("MonsterLong")) {
            enemy = other.transform.parent.GetComponent<Enemy>();
            // Contains keeps each enemy listed at most once, so one Atk hurts it once even if
            // several of its colliders enter.
            if (enemy != null  && !Enemys.Contains(enemy))
            {
                Enemys.Add(enemy);
            }
        }

		if (other.CompareTag ("Monster") || other.CompareTag ("Boss")) {
			enemy = other.GetComponent<Enemy>();
			if (enemy != null  && !Enemys.Contains(enemy))
			{
				Enemys.Add(enemy);
			}
		}


		if (other.CompareTag ("Arrow")) {
			arrow = other.GetComponent<Arrow>();
			if (arrow != null  && !Arrows.Contains(arrow))
			{
				Arrows.Add(arrow);
			}
		}
    }


    /// <summary>
    /// 执行攻击
    /// </summary>
    public void Atk()
    {
        // Walking backwards lets RemoveAt(i) drop dead enemies without skipping the next entry;
        // surviving enemies stay listed and are hit again on the next Atk.
        for (int i= Enemys.Count -1; i>=0; i--)
        {
            // 死与没死
            if (Enemys[i].Hurt(CurrentHero.m_CurrentHero.HeroState.heroAttr.ATK, false, false))
            {
                Enemys.RemoveAt(i); // 怪物死了返回true并移出列表，继续检测剩下的enemy。
            }
        }

		// Every arrow is removed after this pass whether it was active or not, so an arrow is
		// rebounded at most once per entry.
		for (int i= Arrows.Count -1; i>=0; i--) {
			if(Arrows[i].gameObject.activeSelf)
				Arrows[i].ReBound(CurrentHero.m_CurrentHero.HeroState.heroAttr.m_BeFlyArrowSpeed);
			Arrows.RemoveAt (i);
		}

    }



}
