using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prize wheel's news line: tells which prize the last spin won.
/// </summary>
public class UIHappyNews : MonoBehaviour
{
    public static UIHappyNews _instance;
    public Text m_TextNews;

    void Awake()
    {
        _instance = this;
    }

    public void ShowPlayerNews(int coin)
    {
        m_TextNews.text = string.Format("恭喜您获得{0}金币", coin);
    }
}
