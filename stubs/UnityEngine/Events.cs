// Stand-in for UnityEngine.Events: UnityAction and a UnityEvent holding its listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		internal List<UnityAction> m_Calls = new List<UnityAction>();

		public void RemoveAllListeners() { m_Calls.Clear(); }

		// A new event of the same type with the same listeners (used by Object.Instantiate).
		internal UnityEventBase Clone()
		{
			var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			e.m_Calls = new List<UnityAction>(m_Calls);
			return e;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_Calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray()) call();
		}
	}
}
