using UnityEngine;

public class bubbleEffectBig : MonoBehaviour {

	int id;
	Vector3 scale;
	void OnEnable () {
		scale = transform.localScale;
		bubbleEffect1 ();
	}

	void bubbleEffect1()
	{
		id = LeanTween.scale (gameObject, this.gameObject.GetComponent<RectTransform> ().localScale * 0.88f, 0.6f).setEase (LeanTweenType.easeInOutSine).setOnComplete (bubbleEffect2).setIgnoreTimeScale(true).id;
	}
	void bubbleEffect2()
	{
		// 1.1363636 is about 1/0.88, so each pair returns to the starting scale.
		id = LeanTween.scale (gameObject, this.gameObject.GetComponent<RectTransform> ().localScale * 1.1363636f, 0.6f).setEase (LeanTweenType.easeInOutSine).setOnComplete (bubbleEffect1).setIgnoreTimeScale (true).id;
	}

	void OnDisable()
	{
		// Only one half of the chain runs at a time, and id is the running one.
		LeanTween.cancel (id);
		// Back to the resting scale, so the next enable starts one chain from it.
		transform.localScale = scale;
	}
}
