// Replaces iTween, the tweening library: each tween is a component on its target that runs on the
// game clock and ends exactly on its target value. Ease types are taken and drawn linear.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack }

	string kind;
	Hashtable args;
	float elapsed;
	bool begun, done;
	Vector3 from, to;
	Color fromColor, toColor;

	public static void Init(GameObject target) { }

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "position", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, "rotation", Hash("rotation", rotation, "time", time)); }
	public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }

	// A new tween of the same kind replaces the one running on the target.
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>().Where(t => t.kind == kind))
			old.Finish();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	static float Number(object value) { return value == null ? 0f : Convert.ToSingle(value); }

	void Update()
	{
		if (done)
			return;
		elapsed += Runtime.deltaTime;
		// Only delay, time and the target value are read from the hash; iTween options such as
		// oncomplete callbacks or islocal have no effect here.
		float delay = Number(args["delay"]), time = Number(args["time"]);
		if (elapsed < delay - Runtime.deltaTime / 2)
			return;
		if (!begun)
		{
			begun = true;
			if (kind == "color")
			{
				fromColor = GetComponent<tk2dSprite>().color;
				toColor = args["color"] is Color32 c ? c : (Color)args["color"];
			}
			else
			{
				from = kind == "position" ? transform.position : kind == "scale" ? transform.localScale : transform.eulerAngles;
				to = (Vector3)args[kind];
			}
		}
		float t = elapsed - delay >= time - Runtime.deltaTime / 2 ? 1f : (elapsed - delay) / time;
		Vector3 value = Vector3.Lerp(from, to, t);
		if (kind == "position")
			transform.position = value;
		else if (kind == "scale")
			transform.localScale = value;
		else if (kind == "rotation")
			transform.eulerAngles = value;
		else
			GetComponent<tk2dSprite>().color = Color.Lerp(fromColor, toColor, t);
		if (t >= 1f)
			Finish();
	}

	void Finish()
	{
		done = true;
		gameObject.components.Remove(this);
	}
}
