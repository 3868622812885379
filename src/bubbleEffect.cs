using UnityEngine;

/// <summary>
/// Pulses the object endlessly; the time scale is ignored, so it still pulses while the game is
/// slowed to 0.001.
/// </summary>
public class bubbleEffect : MonoBehaviour {

	int id1,id2;
	Vector3 scale;
	void OnEnable () {
		scale = transform.localScale;
		bubbleEffect1 ();
	}

	void bubbleEffect1()
	{
		id1 = LeanTween.scale (gameObject, this.gameObject.GetComponent<RectTransform> ().localScale * 0.9f, 0.6f).setEase (LeanTweenType.easeInOutSine).setOnComplete (bubbleEffect2).setIgnoreTimeScale (true).id;
	}
	void bubbleEffect2()
	{
		// 1.1111112 is about 1/0.9, so each pair of tweens returns to the starting scale.
		id2=LeanTween.scale (gameObject, this.gameObject.GetComponent<RectTransform> ().localScale * 1.1111112f, 0.6f).setEase (LeanTweenType.easeInOutSine).setOnComplete (bubbleEffect1).setIgnoreTimeScale (true).id;
	}

	void OnDisable()
	{
		// Both ids are cancelled because either half may be running.
		LeanTween.cancel (id1);
		LeanTween.cancel (id2);
		// Back to the resting scale, so the next enable pulses from it and not from mid-pulse.
		transform.localScale = scale;
	}
}
