// Stand-in for UnityEngine.EventSystems: the EventSystem keeps the selected object and sends
// OnSelect to its ISelectHandlers and presses it on Enter; input modules are plain components.
using System;

namespace UnityEngine.EventSystems
{
	public interface ISelectHandler
	{
		void OnSelect(BaseEventData eventData);
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public abstract class BaseInputModule : MonoBehaviour { }

	public class StandaloneInputModule : BaseInputModule { }

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable() { current = this; }
		void OnDisable() { if (current == this) current = null; }

		// The input module's submit: Enter presses the selected control.
		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Return) && currentSelectedGameObject != null) Engine.Submit(currentSelectedGameObject);
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			if (currentSelectedGameObject == selected) return;
			currentSelectedGameObject = selected;
			if (selected == null) return;
			foreach (Component c in selected.m_Components.ToArray())
			{
				ISelectHandler handler = c as ISelectHandler;
				if (handler == null || !(c is Behaviour) || !((Behaviour)c).isActiveAndEnabled) continue;
				try { handler.OnSelect(new BaseEventData(this)); }
				catch (Exception e) { Engine.LogException(e); }
			}
		}
	}
}
