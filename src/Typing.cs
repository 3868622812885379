using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a message into this object's Text one letter at a time.
/// </summary>
public class Typing : MonoBehaviour {

	public void Typer(string message, float time)
	{
		StartCoroutine (Type (message, time));
	}

	IEnumerator Type(string message, float time)
	{
		Text text = GetComponent<Text> ();
		// Each frame shows the letters due by then, so the whole message is out when the time is over.
		for (float passed = 0; passed < time; passed += Time.deltaTime) {
			text.text = message.Substring (0, (int)(message.Length * passed / time));
			yield return null;
		}
		text.text = message;
	}
}
