// Stand-in for LeanTween, which no registry serves here: the calls the scripts make, tweening an object's scale
// for real on the frame loop of the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutSine }

public class LTDescr
{
	public int id;
	internal GameObject target;
	internal Vector3 from, to;
	internal float time, passed;
	internal bool unscaled;
	internal LeanTweenType ease;
	internal Action onComplete;

	public LTDescr setEase (LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setOnComplete (Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setIgnoreTimeScale (bool useUnScaledTime) { unscaled = useUnScaledTime; return this; }
}

public static class LeanTween
{
	static int lastId;
	static List<LTDescr> tweens = new List<LTDescr> ();

	static LeanTween () { Host.tick += Update; }

	public static LTDescr scale (GameObject gameObject, Vector3 to, float time)
	{
		var t = new LTDescr { id = ++lastId, target = gameObject, from = gameObject.transform.localScale, to = to, time = time };
		tweens.Add (t);
		return t;
	}

	// Stops the tween without completing it.
	public static void cancel (int id) => tweens.RemoveAll (t => t.id == id);

	static void Update ()
	{
		foreach (var t in tweens.ToArray ()) {
			if (!t.target || !tweens.Contains (t)) {
				tweens.Remove (t);
				continue;
			}
			t.passed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			float k = Math.Min (t.passed / t.time, 1);
			if (t.ease == LeanTweenType.easeInOutSine)
				k = (1 - MathF.Cos (MathF.PI * k)) / 2;
			t.target.transform.localScale = t.from * (1 - k) + t.to * k;
			if (t.passed >= t.time && tweens.Remove (t) && t.onComplete != null)
				Host.Safe (t.onComplete);
		}
	}
}
