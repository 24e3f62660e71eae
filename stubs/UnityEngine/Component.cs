// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the script lifecycle
// (Awake, OnEnable, OnDisable; Start and Update come from Engine.Frame), Invoke and coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		// Engine bookkeeping, kept here so that Instantiate (which copies the fields below Component) skips it.
		internal bool m_Awoken, m_On, m_Started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		internal virtual void Refresh() { }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; Refresh(); } }
		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal override void Refresh()
		{
			if (m_Destroyed) return;
			if (!m_GameObject.activeInHierarchy)
			{
				if (m_On) { m_On = false; Engine.Send(this, "OnDisable"); }
				return;
			}
			if (!m_Awoken)
			{
				m_Awoken = true;
				Engine.Send(this, "Awake");
				if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
			}
			if (enabled && !m_On) { m_On = true; Engine.Send(this, "OnEnable"); }
			else if (!enabled && m_On) { m_On = false; Engine.Send(this, "OnDisable"); }
		}

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.s_Invokes.RemoveAll(i => i.target == this && i.method.Name == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		/// <summary>
		/// On an inactive object, Unity logs an error and starts nothing. This stub instead skips
		/// calling the method but still registers a coroutine under methodName.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!m_GameObject.activeInHierarchy) return Engine.StartCoroutine(this, null, methodName);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null);
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.s_Coroutines)
				if (c.m_Owner == this && c.m_Name == methodName) c.m_Done = true;
		}
	}
}
