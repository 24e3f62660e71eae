// Scene-building helper for the console host: what the Unity editor does when a scene is laid out.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	static readonly List<GameObject> s_NewRoots = new List<GameObject>();

	// A new root object, inactive until Activate().
	public static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		s_NewRoots.Add(go);
		return go;
	}

	// Finds or creates each object of the slash path under parent.
	public static GameObject Child(GameObject parent, string path)
	{
		Transform t = parent.transform;
		foreach (string name in path.Split('/'))
		{
			Transform c = t.Find(name);
			if (c == null)
			{
				c = new GameObject(name).transform;
				c.SetParent(t);
			}
			t = c;
		}
		return t.gameObject;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	public static T Add<T>(GameObject parent, string path) where T : Component
	{
		return Add<T>(Child(parent, path));
	}

	// A button at path whose click runs onClick, as the inspector wires it.
	public static Button Btn(GameObject parent, string path, System.Action onClick)
	{
		Button b = Add<Button>(parent, path);
		b.onClick.AddListener(() => onClick());
		return b;
	}

	// A label at path holding text.
	public static Text Label(GameObject parent, string path, string text)
	{
		Text t = Add<Text>(parent, path);
		t.text = text;
		return t;
	}

	// Every unset public GameObject/Transform/Component field gets a child named after the field.
	public static T Fill<T>(T comp) where T : Component
	{
		foreach (FieldInfo f in comp.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			System.Type type = f.FieldType;
			object v = f.GetValue(comp);
			if (v != null && !(v is Object o && o == null)) continue;
			if (type == typeof(GameObject))
				f.SetValue(comp, Child(comp.gameObject, f.Name));
			else if (type == typeof(Transform))
				f.SetValue(comp, Child(comp.gameObject, f.Name).transform);
			else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				f.SetValue(comp, s_Add.MakeGenericMethod(type).Invoke(null, new object[] { Child(comp.gameObject, f.Name) }));
		}
		return comp;
	}

	static readonly MethodInfo s_Add = typeof(Build).GetMethod("Add", new[] { typeof(GameObject) });

	// What every scene holds first: the config tables, the sound and delayed-action services, the event system.
	public static void Common()
	{
		GameObject config = Root("Config");
		Add<ScreenConfig>(config);
		Add<HeroValue>(config);
		Add<PrincessValue>(config);
		Add<StageStar>(config);
		Add<Lottery>(config);
		Add<SoundManager>(Root("SoundManager"));
		Add<SDA>(Root("SDA"));
		GameObject es = Root("EventSystem");
		Add<UnityEngine.EventSystems.EventSystem>(es);
		Add<StandaloneInputModuleTwo>(es);
	}

	// Activates, in creation order, the roots made since the last Activate.
	public static void Activate()
	{
		List<GameObject> roots = new List<GameObject>(s_NewRoots);
		s_NewRoots.Clear();
		foreach (GameObject go in roots)
			if (go != null) go.SetActive(true);
	}
}
