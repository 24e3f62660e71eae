// Console host: loads the menu scene and drives the player loop from typed commands (stdin, or a file named first).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Program
{
	public static void Main(string[] args)
	{
		// Commands are read from the file named first, or from stdin.
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		// Commands are echoed only when they do not come from a person typing, so a transcript
		// shows each command before its output.
		bool echo = args.Length > 0 || Console.IsInputRedirected;
		Scenes.Register();
		Engine.LoadScene(0);
		string line;
		// The loop ends on a quit request from the game or at the end of input.
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			// Splitting into at most four parts keeps the rest of the line whole: "send A/B M two
			// words" gives w[3] = "two words".
			string[] w = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			if (echo) Console.WriteLine("> " + line.Trim());
			// The path is looked up only for the three commands that take one.
			GameObject go = w.Length > 1 && (w[0] == "click" || w[0] == "send" || w[0] == "select") ? Engine.FindPath(w[1]) : null;
			try
			{
				switch (w[0])
				{
					// InvariantCulture makes "0.5" parse as a half-second wait under any locale.
					case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
					case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Engine.Frame(); break;
					case "select":
						if (go == null) Console.WriteLine("no object " + w[1]);
						else EventSystem.current.SetSelectedGameObject(go);
						Engine.Frame();
						break;
					case "click":
						if (go == null) Console.WriteLine("no object " + w[1]);
						else if (!Engine.Click(go)) Console.WriteLine("not clickable: " + w[1]);
						Engine.Frame();
						break;
					case "send":
						int n;
						// A number goes to the method as an int and other text as a string. With
						// no fourth word, null is sent: "send X M 5" sends 5.
						object arg = w.Length < 4 ? null : int.TryParse(w[3], out n) ? (object)n : w[3];
						if (go == null) Console.WriteLine("no object " + w[1]);
						else go.SendMessage(w[2], arg);
						Engine.Frame();
						break;
					case "show": Show(w.Length > 1 ? w[1] : null); break;
					case "quit": return;
					default: Console.WriteLine("commands: wait S | key NAME | select PATH | click PATH | send PATH METHOD [ARG] | show [PATH] | quit"); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("bad command: " + e.Message);
			}
		}
	}

	static void Show(string path)
	{
		Console.WriteLine("scene: " + Engine.SceneName);
		if (path == null)
			foreach (GameObject root in Engine.Roots.ToArray()) Show(root.transform);
		else if (Engine.FindPath(path) != null)
			Show(Engine.FindPath(path).transform);
		else
			Console.WriteLine("no object " + path);
		GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
		Console.WriteLine("selected: " + (selected == null ? "none" : PathOf(selected.transform)));
	}

	static void Show(Transform t)
	{
		// An inactive object hides its whole subtree, since the recursion below stops here.
		if (!t.gameObject.activeInHierarchy) return;
		if (t.GetComponent<Button>() != null) Console.WriteLine(PathOf(t) + " [button]");
		Text text = t.GetComponent<Text>();
		TextMesh mesh = t.GetComponent<TextMesh>();
		// Empty texts are skipped, so blank labels do not crowd the output.
		if (text != null && text.text != "") Console.WriteLine(PathOf(t) + ": " + text.text);
		if (mesh != null && mesh.text != "") Console.WriteLine(PathOf(t) + ": " + mesh.text);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i));
	}

	static string PathOf(Transform t)
	{
		// Builds the name path up to the root, the form that show prints for each object and for
		// the selection.
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
