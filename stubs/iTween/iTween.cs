// Stand-in for iTween: each tween is a component on the moved object that changes its transform
// over the given time (game time, or real frame time with "ignoretimescale"), then calls "oncomplete"
// by name. A new tween of the same kind replaces the old one, as iTween's conflict check does.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Holds only seven of iTween's ease curves, so any other ease name iTween offers has no member
	/// here.
	/// </summary>
	public enum EaseType
	{
		easeInCubic,
		easeInOutBack,
		easeOutBack,
		easeOutBounce,
		easeOutElastic,
		easeOutExpo,
		linear
	}

	enum Kind { Move, MoveAdd, Rotate, Scale, Shake }

	Kind kind;
	Hashtable args;
	float duration, elapsed;
	bool local, realTime;
	EaseType ease = EaseType.easeOutExpo;
	Vector3 from, to, origin;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// Has an empty body and leaves the object untouched, unlike iTween's Init, which prepares the
	/// object for its first tween.
	/// </summary>
	public static void Init(GameObject target) { }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveAdd); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		bool local = Flag(args, "islocal");
		Transform t = target.transform;
		Vector3 now = local ? t.localPosition : t.position;
		Vector3 goal = Target(args, now, "position");
		float time = args.ContainsKey("time") ? Num(args["time"]) : 1f;
		float k = time <= 0 ? 1f : Math.Min(1f, Time.deltaTime / time);
		Vector3 next = now + (goal - now) * k;
		if (local) t.localPosition = next; else t.position = next;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tw in target.GetComponentsInChildren<iTween>(true))
		{
			if (ReferenceEquals(tw.gameObject, target)) tw.Finish(false);
		}
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween old in target.GetComponentsInChildren<iTween>(true))
		{
			if (ReferenceEquals(old.gameObject, target) && old.kind == kind && !old.destroyed) old.Finish(false);
		}
		iTween tw = target.AddComponent<iTween>();
		tw.Setup(args, kind);
	}

	static bool Flag(Hashtable args, string key)
	{
		return args.ContainsKey(key) && (bool)args[key];
	}

	static float Num(object v)
	{
		return Convert.ToSingle(v);
	}

	static Vector3 Target(Hashtable args, Vector3 now, string vectorKey)
	{
		Vector3 goal = args.ContainsKey(vectorKey) ? (Vector3)args[vectorKey] : now;
		if (args.ContainsKey("x")) goal.x = Num(args["x"]);
		if (args.ContainsKey("y")) goal.y = Num(args["y"]);
		if (args.ContainsKey("z")) goal.z = Num(args["z"]);
		return goal;
	}

	void Setup(Hashtable args, Kind kind)
	{
		this.args = args;
		this.kind = kind;
		// Only "time" sets the length. The "speed", "delay" and "looptype" keys that iTween reads
		// are ignored, so each tween runs once and starts at once.
		duration = args.ContainsKey("time") ? Num(args["time"]) : 1f;
		local = Flag(args, "islocal");
		realTime = Flag(args, "ignoretimescale");
		// This is a plain cast, so an ease given as a string throws here, although iTween accepts
		// strings.
		if (args.ContainsKey("easetype")) ease = (EaseType)args["easetype"];
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move:
				from = local ? t.localPosition : t.position;
				if (args.ContainsKey("path"))
				{
					Vector3[] nodes = (Vector3[])args["path"];
					path = new Vector3[nodes.Length + 1];
					path[0] = from;
					Array.Copy(nodes, 0, path, 1, nodes.Length);
				}
				to = Target(args, from, "position");
				break;
			case Kind.MoveAdd:
				from = local ? t.localPosition : t.position;
				to = from + Target(args, Vector3.zero, "amount");
				break;
			case Kind.Rotate:
				from = t.localEulerAngles;
				to = Target(args, from, "rotation");
				break;
			case Kind.Scale:
				from = t.localScale;
				to = Target(args, from, "scale");
				break;
			case Kind.Shake:
				origin = t.localPosition;
				to = Target(args, Vector3.zero, "amount");
				break;
		}
	}

	void Update()
	{
		if (args == null) return;
		elapsed += realTime ? Engine.FrameTime : Time.deltaTime;
		float p = duration <= 0 ? 1f : Math.Min(1f, elapsed / duration);
		Apply(p);
		if (p >= 1f) Finish(true);
	}

	void Apply(float p)
	{
		Transform t = transform;
		float e = Ease(p);
		switch (kind)
		{
			case Kind.Move:
			case Kind.MoveAdd:
				Vector3 pos = path != null ? OnPath(e) : from + (to - from) * e;
				if (local) t.localPosition = pos; else t.position = pos;
				break;
			case Kind.Rotate:
				t.localEulerAngles = from + (to - from) * e;
				break;
			case Kind.Scale:
				t.localScale = from + (to - from) * e;
				break;
			case Kind.Shake:
				if (p >= 1f) { t.localPosition = origin; break; }
				float f = 1f - p;
				// The z part of "amount" is dropped, while iTween shakes along all three axes.
				t.localPosition = origin + new Vector3(UnityEngine.Random.Range(-1f, 1f) * to.x * f, UnityEngine.Random.Range(-1f, 1f) * to.y * f, 0);
				break;
		}
	}

	/// <summary>
	/// Follows straight lines between the nodes, whereas iTween moves along a smooth curve through
	/// them.
	/// </summary>
	Vector3 OnPath(float e)
	{
		float span = Math.Max(0f, Math.Min(1f, e)) * (path.Length - 1);
		int i = Math.Min((int)span, path.Length - 2);
		if (i < 0) return path[path.Length - 1];
		return path[i] + (path[i + 1] - path[i]) * (span - i);
	}

	float Ease(float p)
	{
		switch (ease)
		{
			case EaseType.linear: return p;
			case EaseType.easeInCubic: return p * p * p;
			case EaseType.easeOutBack: { float s = 1.70158f, q = p - 1; return q * q * ((s + 1) * q + s) + 1; }
			case EaseType.easeInOutBack:
				{
					float s = 1.70158f * 1.525f, q = p * 2;
					if (q < 1) return 0.5f * (q * q * ((s + 1) * q - s));
					q -= 2;
					return 0.5f * (q * q * ((s + 1) * q + s) + 2);
				}
			case EaseType.easeOutBounce:
				if (p < 1 / 2.75f) return 7.5625f * p * p;
				if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f;
				return 7.5625f * p * p + 0.984375f;
			case EaseType.easeOutElastic:
				if (p <= 0 || p >= 1) return p;
				return (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075f) * (2 * Math.PI) / 0.3f) + 1);
			default:
				return p >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * p));
		}
	}

	void Finish(bool complete)
	{
		Hashtable done = args;
		args = null;
		Destroy(this);
		if (!complete || done == null || !done.ContainsKey("oncomplete")) return;
		GameObject target = done.ContainsKey("oncompletetarget") ? (GameObject)done["oncompletetarget"] : gameObject;
		object param = done.ContainsKey("oncompleteparams") ? done["oncompleteparams"] : null;
		foreach (MonoBehaviour mb in target.GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (!ReferenceEquals(mb.gameObject, target)) continue;
			if (param == null) Engine.CallByName(mb, (string)done["oncomplete"]);
			else Engine.CallByName(mb, (string)done["oncomplete"], param);
		}
	}
}
