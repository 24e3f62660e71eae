// Stand-in for UnityEngine.Transform: the hierarchy (parent, children, Find by relative path) and
// position (parent's position plus localPosition), rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// Only parent positions are summed, so parent rotation and scale never move a child,
			// unlike Unity's Transform.
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }

		public void Translate(Vector3 translation) { position = position + translation; }

		// Keeps the world position, as Unity's SetParent(parent) does.
		public void SetParent(Transform parent)
		{
			if (ReferenceEquals(parent, m_Parent)) return;
			Vector3 world = position;
			Quaternion worldRotation = rotation;
			SetParentRaw(parent);
			position = world;
			rotation = worldRotation;
			GameObject.Refresh(gameObject);
		}

		internal void SetParentRaw(Transform parent)
		{
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			else Engine.Roots.Remove(gameObject);
			m_Parent = parent;
			if (parent != null) parent.m_Children.Add(this);
			else Engine.Roots.Add(gameObject);
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal Transform FindChildActive(string name)
		{
			foreach (Transform c in m_Children)
				if (c.name == name && c.gameObject.m_ActiveSelf) return c;
			return null;
		}
	}
}
