/*
 * Each time this object is enabled, it waits 0.15 seconds and then asks stage select to move the
 * cursor to the new level.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UISelectNewLevel : MonoBehaviour {

	public UIStageSelect m_UIStageSelect;



	void OnEnable()
	{
		Invoke("GoNewLevelMouse", 0.15f);
	}

	void GoNewLevelMouse()
	{
		m_UIStageSelect.GoNewLevelMouse();
	}
}
