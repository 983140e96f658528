// Replaces iTween, the tweening library, with a small working one: each tween is a component of
// its target that the frames advance from its delay over its time, with linear easing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, loop, pingPong }

	private string kind;
	private Hashtable args;
	private float elapsed;
	private bool begun;
	private Vector3 from;

	public static Hashtable Hash (params object[] pairs) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < pairs.Length; i += 2) {
			hash.Add (pairs[i], pairs[i + 1]);
		}
		return hash;
	}

	// Sends "onupdate" the value from "from" to "to" every frame.
	public static void ValueTo (GameObject target, Hashtable args) {
		Add (target, "value", args);
	}

	// Scales the axes named in "x", "y" and "z".
	public static void ScaleTo (GameObject target, Hashtable args) {
		Add (target, "scale", args);
	}

	// Moves to "x", "y" and "z", or along the points of "path".
	public static void MoveTo (GameObject target, Hashtable args) {
		Add (target, "move", args);
	}

	private static void Add (GameObject target, string kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args;
	}

	private float Number (string key, float otherwise) {
		return args.Contains (key) ? Convert.ToSingle (args[key]) : otherwise;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float delay = Number ("delay", 0f);
		if (elapsed < delay) {
			return;
		}
		if (!begun) {
			begun = true;
			from = kind == "scale" ? transform.localScale : transform.position;
		}
		float time = Number ("time", 1f);
		float t = time > 0f ? (elapsed - delay) / time : 1f;
		object loop = args["looptype"];
		if (loop != null && (LoopType)loop == LoopType.loop) {
			t %= 1f;
		} else if (loop != null && (LoopType)loop == LoopType.pingPong) {
			t %= 2f;
			t = t > 1f ? 2f - t : t;
		} else {
			t = Mathf.Clamp01 (t);
		}
		Apply (t);
		if ((loop == null || (LoopType)loop == LoopType.none) && t >= 1f) {
			gameObject.components.Remove (this);
			if (args.Contains ("oncomplete")) {
				GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
				target.SendMessage ((string)args["oncomplete"]);
			}
		}
	}

	private void Apply (float t) {
		if (kind == "value") {
			float value = Mathf.Lerp (Number ("from", 0f), Number ("to", 0f), t);
			if (args.Contains ("onupdate")) {
				gameObject.SendMessage ((string)args["onupdate"], value);
			}
		} else if (args.Contains ("path")) {
			transform.position = PointOnPath ((Vector3[])args["path"], t);
		} else {
			Vector3 to = new Vector3 (Number ("x", from.x), Number ("y", from.y), Number ("z", from.z));
			if (kind == "scale") {
				transform.localScale = Vector3.Lerp (from, to, t);
			} else {
				transform.position = Vector3.Lerp (from, to, t);
			}
		}
	}

	// The point at the share t of the path's length.
	private static Vector3 PointOnPath (Vector3[] path, float t) {
		float length = 0f;
		for (int i = 1; i < path.Length; i++) {
			length += (path[i] - path[i - 1]).magnitude;
		}
		float left = t * length;
		for (int i = 1; i < path.Length; i++) {
			float part = (path[i] - path[i - 1]).magnitude;
			if (left <= part || i == path.Length - 1) {
				return Vector3.Lerp (path[i - 1], path[i], part > 0f ? left / part : 1f);
			}
			left -= part;
		}
		return path[0];
	}
}
