/*
 * Relays animation events: each method forwards to Result.Instance or plays a UI sound, so
 * Animator clips on this object can start result-panel steps by method name.
 */
using UnityEngine;
using PathologicalGames;

public class StarOne : MonoBehaviour
{
    int times;

    public void ShowStarOne()
    {
        Result.Instance.StarShowSecond();
    }


    public void ShowStarTwo()
    {

        Result.Instance.StarShowThird();
    }

    public void ScoreShine()
    {
        Result.Instance.ScoreShine();

    }

    public void PerfectShine()
    {
        Result.Instance.PerfectShine();

    }


    public void GoldShine()
    {
        Result.Instance.GoldShine();

    }

    public void PlayShowScore()
    {
        SoundManager.Instance.PlayingSound("SE_Ui_1002");
    }

    public void FallStar()
    {
        SoundManager.Instance.PlayingSound("SE_Ui_1001");

    }

    public void SpringButton()
    {
        // times counts every call over this component's life; only the third call shows UIGame's
        // m_CursorHand, and later calls leave it alone.
        times++;
        if (times == 3)
        {
            UIGame.Instance.m_CursorHand.SetActive(true);
        }
        
        SoundManager.Instance.PlayingSound("SE_Key_1003");
        
    }





}
