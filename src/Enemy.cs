using UnityEngine;

/// <summary>
/// A monster the hero's hit zone (Mastersocket) can hurt.
/// </summary>
public class Enemy : MonoBehaviour
{
    public int health = 100;

    /// <summary>
    /// Takes atk from health; at zero the monster is removed from play and true is returned.
    /// The hit zone passes false for both flags.
    /// </summary>
    public bool Hurt(int atk, bool isSkill, bool isCrit)
    {
        health -= atk;
        if (health <= 0)
        {
            gameObject.SetActive(false);
            return true;
        }
        return false;
    }
}
