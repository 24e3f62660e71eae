// Stand-in for UnityEngine.GameObject: components, active state with Awake/OnEnable/OnDisable,
// Find by name or path (active objects only), SendMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal bool m_ActiveSelf = true;
		internal List<Component> m_Components = new List<Component>();
		Transform m_Transform;

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = (Transform)AddComponentRaw(typeof(Transform));
			Engine.Roots.Add(this);
		}

		/// <summary>
		/// Unlike Unity, which rejects an undefined tag, this stub's setter accepts any string.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return !m_Destroyed && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Refresh(this);
		}

		// Brings every script of the subtree in line with its active state (Awake, OnEnable, OnDisable).
		internal static void Refresh(GameObject go)
		{
			if (!go.activeInHierarchy) Engine.StopCoroutines(go);
			foreach (Component c in go.m_Components.ToArray()) c.Refresh();
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) Refresh(t.gameObject);
		}

		/// <summary>
		/// Unlike Unity, which reports an error when the tag is not defined, this stub compares any
		/// string and simply returns false for an undefined tag.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components)
				if (c is T) list.Add((T)(object)c);
			foreach (Transform t in go.m_Transform.m_Children) Collect(t.gameObject, includeInactive, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentRaw(componentType);
			c.Refresh();
			return c;
		}

		internal Component AddComponentRaw(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour) Engine.s_Behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in m_Components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
					MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value);
					if (m == null) continue;
					received = true;
					object[] args = null;
					if (m.GetParameters().Length == 1)
					{
						Type p = m.GetParameters()[0].ParameterType;
						if (value is string && p != typeof(string) && p.IsPrimitive)
							value = Convert.ChangeType(value, p, CultureInfo.InvariantCulture);
						args = new object[] { value };
					}
					Engine.Call(c, m, args);
				}
			if (!received) Engine.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject root in Engine.Roots.ToArray())
				{
					if (!root.m_ActiveSelf || root.name != parts[0]) continue;
					Transform t = root.transform;
					for (int i = 1; t != null && i < parts.Length; i++)
						t = t.FindChildActive(parts[i]);
					if (t != null) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject root in Engine.Roots.ToArray())
			{
				GameObject found = FindActive(root, name);
				if (found != null) return found;
			}
			return null;
		}

		static GameObject FindActive(GameObject go, string name)
		{
			if (!go.m_ActiveSelf) return null;
			if (go.name == name) return go;
			foreach (Transform t in go.m_Transform.m_Children)
			{
				GameObject found = FindActive(t.gameObject, name);
				if (found != null) return found;
			}
			return null;
		}
	}
}
