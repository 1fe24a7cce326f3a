// Stand-in for iTween: moves and scales game objects over time; each running tween is an iTween component on its target.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale }

	static readonly List<iTween> running = new List<iTween>();

	Kind kind;
	string tweenName;
	float time = 1f;
	float delay;
	string onComplete;
	// Target values per axis; NaN keeps the axis where it is.
	Vector3 target = new Vector3(float.NaN, float.NaN, float.NaN);
	bool hasTarget;
	bool begun;
	bool done;
	float waited;
	float elapsed;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		Launch(target, Kind.Move, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args);
	}

	// Jumps to position and moves back to where the object was.
	public static void MoveFrom (GameObject target, Vector3 position, float time)
	{
		Vector3 current = target.transform.position;
		target.transform.position = position;
		Launch(target, Kind.Move, Hash("x", current.x, "y", current.y, "z", current.z, "time", time));
	}

	// Jumps to scale and scales back to the object's scale.
	public static void ScaleFrom (GameObject target, Vector3 scale, float time)
	{
		Vector3 current = target.transform.localScale;
		target.transform.localScale = scale;
		Launch(target, Kind.Scale, Hash("x", current.x, "y", current.y, "z", current.z, "time", time));
	}

	// Stops every running tween of that name, without its oncomplete.
	public static void StopByName (string name)
	{
		foreach (iTween tween in running.ToArray())
			if (tween == null || tween.tweenName == name) tween.EndTween();
	}

	static void Launch (GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		foreach (DictionaryEntry entry in args)
		{
			object value = entry.Value;
			switch (entry.Key.ToString().ToLowerInvariant())
			{
			case "x": tween.target.x = Convert.ToSingle(value); tween.hasTarget = true; break;
			case "y": tween.target.y = Convert.ToSingle(value); tween.hasTarget = true; break;
			case "z": tween.target.z = Convert.ToSingle(value); tween.hasTarget = true; break;
			case "time": tween.time = Convert.ToSingle(value); break;
			case "delay": tween.delay = Convert.ToSingle(value); break;
			case "oncomplete": tween.onComplete = (string)value; break;
			case "name": tween.tweenName = (string)value; break;
			}
		}
		running.Add(tween);
	}

	void Update ()
	{
		if (done) return;
		float deltaTime = Time.deltaTime;
		if (!begun)
		{
			waited += deltaTime;
			if (waited < delay) return;
			deltaTime = waited - delay;
			Begin();
		}
		elapsed += deltaTime;
		float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
		if (hasTarget) Current = Vector3.Lerp(from, to, t);
		if (t < 1) return;
		EndTween();
		if (!string.IsNullOrEmpty(onComplete)) gameObject.SendMessage(onComplete);
	}

	// From the value when the tween begins (after its delay); a newer move or scale of the object
	// replaces an older one still running.
	void Begin ()
	{
		begun = true;
		from = Current;
		to = new Vector3(float.IsNaN(target.x) ? from.x : target.x, float.IsNaN(target.y) ? from.y : target.y, float.IsNaN(target.z) ? from.z : target.z);
		if (!hasTarget) return;
		foreach (iTween other in gameObject.GetComponents<iTween>())
			if (other != this && other.kind == kind && other.hasTarget && other.begun && !other.done) other.EndTween();
	}

	Vector3 Current
	{
		get { return kind == Kind.Move ? transform.position : transform.localScale; }
		set
		{
			if (kind == Kind.Move) transform.position = value;
			else transform.localScale = value;
		}
	}

	void EndTween ()
	{
		done = true;
		running.Remove(this);
		if (this != null) Destroy(this);
	}

	void OnDestroy ()
	{
		running.Remove(this);
	}
}
