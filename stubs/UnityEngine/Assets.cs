// Stand-in for Unity's asset and platform services: Debug (lines go to Engine.Log), Resources
// (files under Resources/ beside the assembly), TextAsset, AudioClip, and PlayerPrefs (kept in a
// file: $UNITY_PLAYERPREFS, else PlayerPrefs.txt in the current directory; written on each change).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Log("Error: " + (message == null ? "Null" : message.ToString())); }
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip(string name) { this.name = name; }
	}

	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		/// <summary>
		/// Every file comes back as a TextAsset whatever its kind, in ordinal name order.
		/// </summary>
		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => (Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}

		// Clips only: an AudioClip named after the file at that path (any extension), else null.
		public static T Load<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (typeof(T) != typeof(AudioClip) || !Directory.Exists(dir)
				|| !Directory.GetFiles(dir).Any(f => Path.GetFileNameWithoutExtension(f) == name)) return null;
			return new AudioClip(name) as T;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				return string.IsNullOrEmpty(path) ? "PlayerPrefs.txt" : path;
			}
		}

		static Dictionary<string, string> Values { get { if (s_Values == null) Load(); return s_Values; } }

		internal static void Load()
		{
			s_Values = new Dictionary<string, string>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int tab = line.IndexOf('\t');
				if (tab >= 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Every change writes the file at once, unlike Unity, which writes on Save or on quit.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					if (c == 't') c = '\t'; else if (c == 'n') c = '\n'; else if (c == 'r') c = '\r';
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
