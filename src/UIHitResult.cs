using UnityEngine;
using UnityEngine.UI;

public class UIHitResult : MonoBehaviour
{
	public Text m_PerfectCount1;//1P perfect 次数
	public Text m_GreatCount1;//1P great 次数
	public Text m_NiceCount1;//1P nice 次数
	public Text m_GoodCount1;//1P good 次数
	public Text m_MissCount1;//1P miss 次数

	/// <summary>
	/// Re-read on every show. Needs UIGame.Instance to exist. Miss shows m_FailNumber.
	/// </summary>
	void OnEnable()
	{
		m_PerfectCount1.text = UIGame.Instance.m_PerfectNumber.ToString();
		m_GreatCount1.text = UIGame.Instance.m_GreatNumber.ToString();
		m_NiceCount1.text = UIGame.Instance.m_NiceNumber.ToString();
		m_GoodCount1.text = UIGame.Instance.m_GoodNumber.ToString();
		m_MissCount1.text = UIGame.Instance.m_FailNumber.ToString();

	
	}
}
