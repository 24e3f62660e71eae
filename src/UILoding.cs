/*
 * Shows a loading screen with the saved hero's image and one random tip. It then fills a slider
 * over a fixed 100 frames while the scene loads in the background with activation held. The scene
 * is allowed to activate only after the slider is full, so the wait is tied to frame count, not
 * load progress.
 */
using UnityEngine;
using System.Collections;

public class UILoding : MonoBehaviour {

	public static UILoding _instance;

	public GameObject m_Hero1;
	public GameObject m_Hero2;
	public GameObject m_Hero3;
	public UnityEngine.UI.Slider m_LodingSlider;	
	private Transform jiazaiTips;

	void Start()
	{
		_instance = this;
		// The tips root is found here, so ShowLodingTips needs Start to have run first.
		jiazaiTips= transform.Find("root/LoadingTips");
	}
	/// <summary>
	/// 显示加载提示
	/// </summary>
	void ShowLodingTips()
	{
		// The integer Range excludes its maximum, so any child index can be picked.
		int index = Random.Range(0, jiazaiTips.childCount);
		jiazaiTips.GetChild(index).gameObject.SetActive(true);
	}

	public void LoadTestSence( int sceneIndex=1)
	{
		transform.GetChild(0).gameObject.SetActive(true);
		OpenCurrentHeroImg();
		ShowLodingTips();
		StartCoroutine(LoadSence(sceneIndex));
	}

	/// <summary>
	/// 加载场景
	/// </summary>
	IEnumerator LoadSence(int index)
	{
		float progress = 0;
		const int prognums = 100;
		AsyncOperation ao = Application.LoadLevelAsync(index);
		// Holding activation keeps the new scene from replacing this one until the loop below
		// finishes.
		ao.allowSceneActivation = false;
		// One step per frame: at 30 frames per second, 100 steps take about 3.3 seconds.
		while (progress < prognums)
		{
			progress += 1;
			SetLoadingPercentage(progress);
			yield return new WaitForEndOfFrame();
		}
		ao.allowSceneActivation = true;
	}
	
	/// <summary>
	/// 设置加载度
	/// </summary>
	void SetLoadingPercentage(float progress)
	{
		// Maps 0 to 100 onto 0 to 1; for example, 50 becomes 0.5.
		progress *= 0.01f;
		m_LodingSlider.value = progress;
	}
	
	void OpenCurrentHeroImg()
	{
		//最后选择的英雄
		if(GameData.LoadCurrentHero()	==1)
		{
			m_Hero1.SetActive(true);
		}
		else if(GameData.LoadCurrentHero()	==2)
		{
			m_Hero2.SetActive(true);
		}
		else if(GameData.LoadCurrentHero()	==3)
		{
			m_Hero3.SetActive(true);
		}
		else
		{
			m_Hero1.SetActive(true);
		}
	}
}
