/*
 * Final-screen button that ignores clicks until the task registered in Start enables them and
 * shows the hand cursor. The first accepted click saves the restart flag, loads scene 0 through
 * UILoding and switches the background music.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TheEnd : MonoBehaviour
{
    bool canClick = false;
    public GameObject m_HandMouse;

    public GameObject m_Ok;

    // Use this for initialization
    void Start()
    {

        TaskFast.AddUnScaleTask(13, () =>
       {
           canClick = true;
           m_HandMouse.SetActive(true);

       });
    }

    public void OnClick()
    {

        if (canClick)
        {
            GameData.SaveRestart(1);
            UILoding._instance.LoadTestSence(0);


            SoundManager.Instance.PlayBGM("BG_Ui_1002", true);
            // Clearing canClick makes later clicks do nothing, so the load starts only once.
            canClick = false;
        }
    }



}
