// Stand-in for the Unity player loop, driven by the host: Engine (frames on a simulated clock,
// scenes, key presses, clicks), Time, Input, Application, AsyncOperation, Coroutine and the yield
// instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		const double Epsilon = 1e-5;

		public static Action<string> Log = Console.WriteLine;
		public static readonly List<GameObject> Roots = new List<GameObject>();
		public static bool QuitRequested;
		public static int SceneIndex { get; private set; } = -1;
		public static string SceneName { get; private set; }

		internal class Invocation { public MonoBehaviour target; public MethodInfo method; public double due; public float repeat; }

		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static AsyncOperation s_PendingLoad;
		internal static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_NextKeys = new HashSet<KeyCode>();
		internal static double s_Time, s_RealTime;
		internal static int s_Frame;
		static readonly Dictionary<int, KeyValuePair<string, Action>> s_Scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		public static void Reset()
		{
			foreach (GameObject go in Roots.ToArray()) Destroy(go, false);
			Roots.Clear();
			s_Behaviours.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_PendingLoad = null;
			s_Scenes.Clear();
			s_Keys.Clear();
			s_NextKeys.Clear();
			EventSystem.current = null;
			s_Time = s_RealTime = 0;
			s_Frame = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Random.s_Random = new System.Random(0);
			QuitRequested = false;
			SceneIndex = -1;
			SceneName = null;
			PlayerPrefs.Load();
		}

		public static void RegisterScene(int index, string name, Action build)
		{
			s_Scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		internal static bool HasScene(int index) { return s_Scenes.ContainsKey(index); }
		internal static bool HasScene(string name) { return s_Scenes.Values.Any(s => s.Key == name); }

		public static void LoadScene(string name)
		{
			foreach (var s in s_Scenes)
				if (s.Value.Key == name) { LoadScene(s.Key); return; }
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
		}

		public static void LoadScene(int index)
		{
			KeyValuePair<string, Action> scene;
			if (!s_Scenes.TryGetValue(index, out scene))
			{
				Debug.LogError("Scene '" + index + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in Roots.ToArray()) Destroy(go, true);
			SceneIndex = index;
			SceneName = scene.Key;
			scene.Value();
		}

		internal static void Destroy(GameObject go, bool callbacks)
		{
			if (go.m_Destroyed) return;
			if (callbacks && go.m_ActiveSelf) go.SetActive(false);
			if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
			else Roots.Remove(go);
			MarkDestroyed(go);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Invokes.RemoveAll(i => i.target.m_Destroyed);
			s_Coroutines.RemoveAll(c => c.m_Owner.m_Destroyed);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			foreach (Transform t in go.transform.m_Children) MarkDestroyed(t.gameObject);
		}

		public static void Frame()
		{
			if (s_PendingLoad != null && s_PendingLoad.allowSceneActivation)
			{
				AsyncOperation op = s_PendingLoad;
				s_PendingLoad = null;
				if (op.m_SceneName != null) LoadScene(op.m_SceneName); else LoadScene(op.m_SceneIndex);
				op.isDone = true;
			}
			s_Frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			s_Time += Time.deltaTime;
			s_RealTime += FrameTime;
			var keys = s_Keys; s_Keys = s_NextKeys; s_NextKeys = keys;

			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_On && !b.m_Started) { b.m_Started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_On && b.m_Started) Send(b, "Update");

			foreach (Invocation i in s_Invokes.OrderBy(i => i.due).ToArray())
			{
				if (i.due > s_Time + Epsilon || !s_Invokes.Contains(i) || i.target.m_Destroyed) continue;
				if (i.repeat > 0f) i.due += i.repeat; else s_Invokes.Remove(i);
				Call(i.target, i.method, null);
			}

			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Done && !c.m_EndOfFrame && c.m_WaitFrame < s_Frame && Ready(c.m_Wait, c)) Step(c);
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Done && c.m_EndOfFrame) Step(c);
			s_Coroutines.RemoveAll(c => c.m_Done || c.m_Owner.m_Destroyed);
			s_Keys.Clear();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - Epsilon);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		public static void PressKey(KeyCode key) { s_NextKeys.Add(key); }

		public static bool Click(GameObject go)
		{
			EventSystem es = EventSystem.current;
			if (es != null) es.SetSelectedGameObject(go);
			return Submit(go);
		}

		// A click, or the input module's submit (Enter) on the selected control: presses its Button
		// when it is shown, enabled and interactable and the input module is enabled.
		internal static bool Submit(GameObject go)
		{
			EventSystem es = EventSystem.current;
			Button button = go.GetComponent<Button>();
			if (button == null || !button.interactable || !button.enabled || !go.activeInHierarchy) return false;
			BaseInputModule module = es != null ? es.GetComponent<BaseInputModule>() : null;
			if (module != null && !module.enabled) return false;
			try { button.onClick.Invoke(); }
			catch (Exception e) { LogException(e); }
			return true;
		}

		public static GameObject FindPath(string path)
		{
			string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject root in Roots.ToArray())
			{
				if (root.name != parts[0]) continue;
				if (parts.Length == 1) return root;
				Transform t = root.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		// --- scripts: messages, invokes, coroutines ---

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			return s_Methods[key] = found;
		}

		// The method a message with this argument reaches: one taking the argument, else one taking none
		// (or, with no argument, one taking an argument that gets null).
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			return FindMethod(type, name, value != null ? 1 : 0) ?? FindMethod(type, name, value != null ? 0 : 1);
		}

		internal static void Send(MonoBehaviour target, string message)
		{
			MethodInfo m = FindMethod(target.GetType(), message, 0);
			if (m != null) Call(target, m, null);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (Exception e) { LogException(e is TargetInvocationException ? e.InnerException : e); }
			return null;
		}

		internal static void LogException(Exception e)
		{
			StackFrame frame = new StackTrace(e).GetFrame(0);
			MethodBase where = frame != null ? frame.GetMethod() : null;
			Log("Exception: " + e.GetType().Name + ": " + e.Message
				+ (where != null ? " (in " + where.DeclaringType?.Name + "." + where.Name + ")" : ""));
		}

		internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
		{
			MethodInfo m = FindMethod(target.GetType(), name, 0);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			s_Invokes.Add(new Invocation { target = target, method = m, due = s_Time + time, repeat = repeat });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Name = name };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine c in s_Coroutines)
				if (c.m_Owner.gameObject == go) c.m_Done = true;
		}

		static bool Ready(object wait, Coroutine c)
		{
			if (wait is WaitForSeconds) return s_Time + Epsilon >= c.m_WaitUntil;
			if (wait is Coroutine) return ((Coroutine)wait).m_Done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}

		// Runs the coroutine up to its next yield; a yielded IEnumerator runs as a nested routine.
		static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.m_Done = true; return; }
				if (c.m_Done) return;
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) c.m_Done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
				c.m_Wait = y;
				c.m_WaitFrame = s_Frame;
				c.m_EndOfFrame = y is WaitForEndOfFrame;
				if (y is WaitForSeconds) c.m_WaitUntil = s_Time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done, m_EndOfFrame;
		internal object m_Wait;
		internal int m_WaitFrame;
		internal double m_WaitUntil;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public class AsyncOperation
	{
		internal int m_SceneIndex = -1;
		internal string m_SceneName;
		internal AsyncOperation() { }
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// This returns the simulated clock, which always advances by FrameTime per frame whatever
		/// timeScale is, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)Engine.s_RealTime; } }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.s_Keys.Contains(key); }
	}

	public static class Application
	{
		/// <summary>
		/// In this stub the value is stored and never read: every frame lasts FrameTime, unlike
		/// Unity, where it limits the frame rate.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;

		public static void Quit() { Engine.QuitRequested = true; }

		public static void LoadLevel(string name)
		{
			if (!Engine.HasScene(name)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			Engine.s_PendingLoad = new AsyncOperation { m_SceneName = name };
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			if (!Engine.HasScene(index)) { Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings."); return null; }
			return Engine.s_PendingLoad = new AsyncOperation { m_SceneIndex = index };
		}
	}
}
