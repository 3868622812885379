using UnityEngine;

/// <summary>
/// Pulses a button like bubbleEffect, at twice its pace, ignoring the time scale; stops when disabled.
/// </summary>
public class BubbleFast : MonoBehaviour {

	int id;
	Vector3 scale;
	void OnEnable () {
		scale = transform.localScale;
		Pulse (0.9f);
	}

	void Pulse(float factor)
	{
		// Each tween scales by the inverse of the one before, so the button comes back to its scale.
		id = LeanTween.scale (gameObject, GetComponent<RectTransform> ().localScale * factor, 0.3f).setEase (LeanTweenType.easeInOutSine).setOnComplete (() => Pulse (1 / factor)).setIgnoreTimeScale (true).id;
	}

	void OnDisable()
	{
		LeanTween.cancel (id);
		// Back to the resting scale, so the next enable pulses from it.
		transform.localScale = scale;
	}
}
