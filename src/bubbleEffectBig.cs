using UnityEngine;

public class bubbleEffectBig : MonoBehaviour {

	void OnEnable () {
		bubbleEffect1 ();
	}

	void bubbleEffect1()
	{
		LeanTween.scale (gameObject, this.gameObject.GetComponent<RectTransform> ().localScale * 0.88f, 0.6f).setEase (LeanTweenType.easeInOutSine).setOnComplete (bubbleEffect2).setIgnoreTimeScale(true);
	}
	void bubbleEffect2()
	{
		// 1.1363636 is about 1/0.88, so each pair returns to the starting scale.
		LeanTween.scale (gameObject, this.gameObject.GetComponent<RectTransform> ().localScale * 1.1363636f, 0.6f).setEase (LeanTweenType.easeInOutSine).setOnComplete (bubbleEffect1).setIgnoreTimeScale (true);
	}
}
