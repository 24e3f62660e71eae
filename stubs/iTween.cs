// Stand-in for the iTween tweening library: the members the scripts call. MoveTo and RotateTo run
// as an iTween component on the target that advances with Time.deltaTime; MoveUpdate moves the
// target part of the way to its goal on each call (the scripts call it every frame).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutQuart }

	// one move and one rotate tween per object; a new one replaces the old
	bool m_Moving, m_Rotating, m_Local, m_MoveQuart, m_RotateQuart;
	Vector3 m_From, m_To;
	float m_ZFrom, m_ZTo;
	float m_MoveTime, m_MoveElapsed, m_RotateTime, m_RotateElapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Get(target);
		tween.m_Local = Flag(args, "islocal");
		tween.m_From = tween.m_Local ? target.transform.localPosition : target.transform.position;
		tween.m_To = Goal(tween.m_From, args);
		tween.m_MoveTime = Number(args, "time", 1f);
		tween.m_MoveQuart = args["easetype"] is EaseType;
		tween.m_MoveElapsed = 0;
		tween.m_Moving = true;
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tween = Get(target);
		tween.m_ZFrom = target.transform.rotation.eulerAngles.z;
		tween.m_ZTo = Number(args, "z", tween.m_ZFrom);
		tween.m_RotateTime = Number(args, "time", 1f);
		tween.m_RotateQuart = args["easetype"] is EaseType;
		tween.m_RotateElapsed = 0;
		tween.m_Rotating = true;
	}

	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		MoveUpdate(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	}

	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		bool local = Flag(args, "islocal");
		Vector3 from = local ? target.transform.localPosition : target.transform.position;
		Vector3 to = Goal(from, args);
		// like iTween, the smoothing time is 5% of the given time
		float smooth = Number(args, "time", 1f) * 0.05f;
		float part = smooth > 0 ? Time.deltaTime / (smooth + Time.deltaTime) : 1f;
		Vector3 now = new Vector3(Step(from.x, to.x, part), Step(from.y, to.y, part), Step(from.z, to.z, part));
		if (local)
			target.transform.localPosition = now;
		else
			target.transform.position = now;
	}

	void Update()
	{
		if (m_Moving)
		{
			m_MoveElapsed += Time.deltaTime;
			float t = Ease(m_MoveElapsed, m_MoveTime, m_MoveQuart);
			Vector3 now = new Vector3(Lerp(m_From.x, m_To.x, t), Lerp(m_From.y, m_To.y, t), Lerp(m_From.z, m_To.z, t));
			if (m_Local)
				transform.localPosition = now;
			else
				transform.position = now;
			m_Moving = m_MoveElapsed < m_MoveTime;
		}
		if (m_Rotating)
		{
			m_RotateElapsed += Time.deltaTime;
			float t = Ease(m_RotateElapsed, m_RotateTime, m_RotateQuart);
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, Lerp(m_ZFrom, m_ZTo, t)));
			m_Rotating = m_RotateElapsed < m_RotateTime;
		}
	}

	static iTween Get(GameObject target)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
			tween = target.AddComponent<iTween>();
		return tween;
	}

	static bool Flag(Hashtable args, string key)
	{
		return args[key] is bool && (bool)args[key];
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static Vector3 Goal(Vector3 from, Hashtable args)
	{
		return new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
	}

	// eased progress 0..1: easeOutQuart, or iTween's default easeOutExpo
	static float Ease(float elapsed, float time, bool quart)
	{
		float t = time > 0 ? Math.Min(1f, elapsed / time) : 1f;
		if (t >= 1f)
			return 1f;
		return quart ? 1f - (float)Math.Pow(1 - t, 4) : 1f - (float)Math.Pow(2, -10 * t);
	}

	static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}

	// part of the way to the goal; the last hundredth snaps onto it so the mover stops
	static float Step(float from, float to, float part)
	{
		float next = Lerp(from, to, part);
		return Math.Abs(to - next) < 0.01f ? to : next;
	}
}
