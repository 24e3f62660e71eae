using UnityEngine;

/// <summary>
/// An enemy arrow; once the hero's hit zone returns it, it flies away from the hero.
/// </summary>
public class Arrow : MonoBehaviour
{
    float m_Speed;

    public void ReBound(float speed)
    {
        // Back out on the side of the hero it came from.
        if (transform.position.x < CurrentHero.m_CurrentHero.transform.position.x)
        {
            m_Speed = -speed;
        }
        else
        {
            m_Speed = speed;
        }
    }

    void Update()
    {
        transform.Translate(new Vector3(m_Speed * Time.deltaTime, 0, 0));
    }
}
