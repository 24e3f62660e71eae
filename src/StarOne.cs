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
        SoundManager._instance.PlayingSound("SE_Ui_1002");
    }

    public void FallStar()
    {
        SoundManager._instance.PlayingSound("SE_Ui_1001");

    }

    public void SpringButton()
    {
        times++;
        if (times == 3)
        {
            UIGame.Instance.m_CursorHand.SetActive(true);
        }
        
        SoundManager._instance.PlayingSound("SE_Key_1003");
        
    }





}
