// Stand-in for the iTween tween plug-in, written from its callers in src/. Each tween is a component
// of the object it drives, so destroying the object ends it. Hash keys match whatever their case;
// every ease type gets one smooth in-out curve.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float elapsed;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// The Vector3 forms of the tweens: every axis, over the given time.
	static Hashtable Hash(Vector3 value, float time) => Hash("x", value.x, "y", value.y, "z", value.z, "time", time);

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "MoveTo", args);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash(position, time));
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, "MoveBy", args);
	}

	/// <summary>Counts whole turns: 0.25 is 90 degrees.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, "RotateBy", args);
	}

	/// <summary>Adds degrees.</summary>
	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, "RotateAdd", args);
	}

	public static void RotateAdd(GameObject target, Vector3 amount, float time)
	{
		RotateAdd(target, Hash(amount, time));
	}

	/// <summary>Jitters by up to the amounts and ends where it began.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, "ShakePosition", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "ScaleTo", args);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	// Numbers may come as int, float or double.
	float Number(string key, float fallback) => args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;

	// Only the axes given change; a relative tween adds to where it started.
	float Axis(string key, float start)
	{
		if (kind == "MoveTo" || kind == "ScaleTo")
			return Number(key, start);
		if (kind == "ShakePosition")
			return start;
		return start + Number(key, 0) * (kind == "RotateBy" ? 360 : 1);
	}

	Vector3 Value
	{
		get
		{
			Quaternion q = transform.localRotation;
			return kind.StartsWith("Rotate") ? new Vector3(q.x, q.y, q.z) : kind == "ScaleTo" ? transform.localScale : transform.localPosition;
		}
		set
		{
			if (kind.StartsWith("Rotate"))
				transform.localRotation = new Quaternion { x = value.x, y = value.y, z = value.z };
			else if (kind == "ScaleTo")
				transform.localScale = value;
			else
				transform.localPosition = value;
		}
	}

	Vector3 At(float p)
	{
		if (kind == "ShakePosition")
			return new Vector3(from.x + Jitter("x", p), from.y + Jitter("y", p), from.z + Jitter("z", p));
		float e = p * p * (3 - 2 * p);
		return new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
	}

	float Jitter(string key, float p) => UnityEngine.Random.Range(-1f, 1f) * Number(key, 0) * (1 - p);

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0), time = Number("time", 1);
		if (elapsed < delay)
			return;
		if (!running)
		{
			running = true;
			from = Value;
			to = new Vector3(Axis("x", from.x), Axis("y", from.y), Axis("z", from.z));
		}
		float p = time > 0 ? (elapsed - delay) / time : 1;
		if ("pingPong".Equals(args["looptype"] as string, StringComparison.OrdinalIgnoreCase))
		{
			// Back and forth for ever.
			p %= 2;
			Value = At(p > 1 ? 2 - p : p);
		}
		else if (p < 1)
			Value = At(p);
		else
		{
			Value = to;
			Destroy(this);
			string method = args["oncomplete"] as string;
			if (method != null)
				((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(method);
		}
	}
}
