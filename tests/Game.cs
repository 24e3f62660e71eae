// Test harness: each test begins from an empty save of its own and plays the example's scenes the
// way the console host does (frames, keys, clicks, messages), reading labels and the save.
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static readonly List<string> Log = new List<string>();

	// A fresh save file, the billing SDK back to unpaid, the save prepared by `save` (written with the
	// game's own crypto key, as UILogin sets it), then the scene loaded.
	public static void Begin(Action save = null, int scene = 0)
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		Relaunch(save, scene);
	}

	// The same save, a new run of the game.
	public static void Relaunch(Action save = null, int scene = 0)
	{
		Engine.Reset();
		Log.Clear();
		Engine.Log = Log.Add;
		AndroidJavaObject.Paid = false;
		AndroidJavaObject.Requests.Clear();
		ObscuredPrefs.SetNewCryptoKey("YOUR_CRYPTO_KEY");
		if (save != null) save();
		Scenes.Register();
		Engine.LoadScene(scene);
	}

	// A save past the tutorial and the first login: the launch's Start goes to stage select.
	public static void Veteran()
	{
		GameData.SaveFirst(1);
		GameData.SaveFirstLogin(1);
	}

	public static void Wait(float seconds) { Engine.Run(seconds); }

	public static void Key(KeyCode key) { Engine.PressKey(key); Engine.Frame(); }

	public static void Click(string path)
	{
		Assert.True(Engine.Click(Find(path)), "not clickable: " + path);
		Engine.Frame();
	}

	public static void Send(string path, string method, object arg = null)
	{
		Find(path).SendMessage(method, arg);
		Engine.Frame();
	}

	public static GameObject Find(string path)
	{
		GameObject go = Engine.FindPath(path);
		Assert.True(go != null, "no object " + path);
		return go;
	}

	public static bool Shown(string path) { return Find(path).activeInHierarchy; }

	public static string Text(string path)
	{
		GameObject go = Find(path);
		Text text = go.GetComponent<Text>();
		return text != null ? text.text : go.GetComponent<TextMesh>().text;
	}

	// Launch to the login screen and press Start.
	public static void Start()
	{
		Wait(6);
		Click("Canvas/UIControl/Login/root/Button/Button_Start");
	}
}
