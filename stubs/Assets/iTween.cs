// Stand-in for the iTween tweening library: MoveTo and ScaleTo run as a component on the target
// that moves it towards x/y/z (islocal) over time after delay, in scaled game time, linearly,
// then sends oncomplete to oncompletetarget. Keys are read in any case.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only one ease is declared and an easetype key is never read, whereas iTween shapes the
	/// motion by the ease it is given.
	/// </summary>
	public enum EaseType
	{
		easeOutSine
	}

	Hashtable args;
	bool scale, begun;
	float start, duration;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash [args [i].ToString ().ToLowerInvariant ()] = args [i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Add (target, args, false);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Add (target, args, true);
	}

	static void Add (GameObject target, Hashtable args, bool scale)
	{
		foreach (iTween running in target.components.OfType<iTween> ().Where (t => t.scale == scale).ToArray ()) {
			Destroy (running);
		}
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.scale = scale;
		tween.start = Time.time + Number ("delay", 0);
		tween.duration = Number ("time", 1);

		float Number (string key, float otherwise)
		{
			return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise;
		}
	}

	bool Local { get { return scale || (args.ContainsKey ("islocal") && (bool)args ["islocal"]); } }

	Vector3 Current {
		get { return scale ? transform.localScale : Local ? transform.localPosition : transform.position; }
		set {
			if (scale) {
				transform.localScale = value;
			} else if (Local) {
				transform.localPosition = value;
			} else {
				transform.position = value;
			}
		}
	}

	float Axis (string key, float otherwise)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise;
	}

	void Update ()
	{
		if (Time.time < start) {
			return;
		}
		if (!begun) {
			begun = true;
			from = Current;
			to = new Vector3 (Axis ("x", from.x), Axis ("y", from.y), Axis ("z", from.z));
		}
		float k = duration <= 0 ? 1 : Math.Min (1, (Time.time - start) / duration);
		Current = new Vector3 (from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
		if (k < 1) {
			return;
		}
		Destroy (this);
		if (args.ContainsKey ("oncomplete")) {
			GameObject target = args.ContainsKey ("oncompletetarget") ? (GameObject)args ["oncompletetarget"] : gameObject;
			EngineHost.SendMessage (target, (string)args ["oncomplete"]);
		}
	}
}
