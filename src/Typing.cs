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
		text.text = "";
		// The last letter shows when the time is over.
		foreach (char letter in message) {
			yield return new WaitForSeconds (time / message.Length);
			text.text += letter;
		}
	}
}
