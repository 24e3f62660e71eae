/*
 * Makes a cursor object follow the selected UI element. MoveToGameObject stores the target and
 * selects it in the event system. Update eases toward the target each frame with iTween.MoveUpdate
 * over m_MoveTime until the positions match.
 */
using UnityEngine;

public class UIMouse : MonoBehaviour 
{
	public static UIMouse _instance;
	public float m_MoveTime;
	private GameObject targetObj;

	void Awake ()
	{
		_instance = this;
	}

	public void MoveToGameObject(GameObject obj)
	{
		targetObj = obj;
		//新旧控件不同，更新提示控制
		if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != targetObj)
		{
			UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(targetObj);
		}
	}

	void Update () 
	{
		if (targetObj != null && transform.position != targetObj.transform.position)
		{
			iTween.MoveUpdate(gameObject, targetObj.transform.position, m_MoveTime);
		}
	}
}
