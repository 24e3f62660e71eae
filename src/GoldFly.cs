/*
 * Animates one pooled coin. On enable it rises at a random speed and slows each frame until it
 * falls and rests on a floor; after m_BeFlyTime it glides toward a target on the current hero. The
 * Fly coroutine switches between these phases, reports num to UIGame.StartGoldShine and
 * deactivates the coin so GoldPool can reuse it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoldFly: MonoBehaviour
{
    public int num;
    public float m_MaxRightSpeed = 6;
    public float m_MinRightSpeed = 1;
    public float m_MaxUpSpeed = 10;
    public float m_MinUpSpeed = 2;
    public float m_BeFlyTime = 2.5f;
    public float m_Spring = 1.5f;
    public float smoothTimey = 0.3f;

    float velocity;
    float velocity2;
    float newy;
    float newx;
    bool isFly;
    float maxUpSpeed = 10;
    float m_DownSpeed = 1;
    float m_UpSpeed;
    float droper;


    void OnEnable()
    {
        isFly = true;
        // Reset on every enable because pooled coins are reused, and stale SmoothDamp velocities
        // would carry into the next glide.
        velocity = velocity2 = droper = 0;
        m_UpSpeed = maxUpSpeed = Random.Range(m_MinUpSpeed, m_MaxUpSpeed);
        m_DownSpeed = Random.Range(m_MinRightSpeed, m_MaxRightSpeed);
        StartCoroutine(Fly(m_BeFlyTime));
    }

    IEnumerator Fly(float waittime)
    {
        yield return new WaitForSeconds(waittime);
        isFly = false;
        // Allows time for the glide before reporting; like the first wait, it uses scaled time.
        yield return new WaitForSeconds(smoothTimey + 0.6f);
        UIGame.Instance.StartGoldShine(num);
        gameObject.SetActive(false);
    }



    void Update()
    {
        if (isFly)
        {
            droper += 0.01f;
            // droper grows by 0.01 each frame and is subtracted each frame, so after n frames the
            // speed has dropped by 0.01·n(n+1)/2, for example 0.55 after 10 frames; the slowdown
            // counts frames, not seconds.
            maxUpSpeed -= droper;

            transform.Translate(Vector3.up * Time.deltaTime * maxUpSpeed);
            if (transform.localPosition.y < 0.3f)
            {
                // Pins the coin just above the floor and restarts the per-frame decrement from
                // zero.
                droper = 0;
                transform.localPosition = new Vector3(transform.localPosition.x, 0.31f, transform.localPosition.z);
            }
        }
        else 
        {
            // The target is GoldTarget only when the hero is not moving and the stage type is
            // GameMode.Adventrue; otherwise it is GoldTarget2.
            if (!CurrentHero.m_CurrentHero.HeroState.isMove && GameData.LoadStageType() == (int)GameMode.Adventrue)
            {
                newx = Mathf.SmoothDamp(transform.localPosition.x, CurrentHero.m_CurrentHero.GoldTarget.localPosition.x, ref velocity, smoothTimey);
                newy = Mathf.SmoothDamp(transform.localPosition.y, CurrentHero.m_CurrentHero.GoldTarget.localPosition.y, ref velocity2, smoothTimey);
                transform.localPosition = new Vector3(newx, newy, transform.position.z);
            }
            else
            {
                newx = Mathf.SmoothDamp(transform.localPosition.x, CurrentHero.m_CurrentHero.GoldTarget2.localPosition.x, ref velocity, smoothTimey);
                newy = Mathf.SmoothDamp(transform.localPosition.y, CurrentHero.m_CurrentHero.GoldTarget2.localPosition.y, ref velocity2, smoothTimey);
                transform.localPosition = new Vector3(newx, newy, transform.position.z);
            }
        }
    }
}
