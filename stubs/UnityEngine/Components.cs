// Stand-in for Unity's built-in components. Nothing is drawn or heard: each holds the values the
// scripts set, Animator records the state played and its bools, AudioSource the clip it played,
// ParticleSystem the time simulated. Also KeyCode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
		[NonSerialized] Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		// The state last played: its name when known through StringToHash, else the hash.
		public string currentState { get; private set; }

		public static int StringToHash(string name)
		{
			int hash = 0;
			foreach (char c in name) hash = unchecked(hash * 31 + c);
			s_Names[hash] = name;
			return hash;
		}

		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			string name;
			currentState = s_Names.TryGetValue(stateNameHash, out name) ? name : stateNameHash.ToString();
		}

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) { bool value; return m_Bools.TryGetValue(name, out value) && value; }
	}

	public class ParticleSystem : Component
	{
		public float time { get; set; }

		public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
	}

	public class Canvas : Behaviour
	{
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
	}

	public class Material : Object
	{
		internal Material() { }
		public int renderQueue { get; set; }
	}

	public class Renderer : Component
	{
		[NonSerialized] Material m_Material;

		public Material material { get { return m_Material ?? (m_Material = new Material()); } }
		public int sortingOrder { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class Collider : Component { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		// The clip last started by Play or PlayOneShot.
		public AudioClip lastPlayed { get; private set; }

		public void Play() { lastPlayed = clip; }
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}

	public enum KeyCode
	{
		Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
	}
}
