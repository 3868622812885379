// The start: plays the Unity player's part. It loads "Level N" (N, the argument) on an Android player, then reads
// commands from standard input: wait SECONDS, key escape, click Type.Method, set Type.field value, show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Install ();
Application.platform = RuntimePlatform.Android;
Scenes.BuildAds ();
PlayerPrefs.SetInt ("Level", int.Parse (args[0]));
SceneManager.LoadScene ("Level " + args[0]);
Host.Frame (0);
string line;
while ((line = Console.ReadLine ()) != null) {
	var words = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
	var target = words.Length > 1 ? words[1].Split ('.') : null;
	// The active component of the type the command names.
	Component Find () => Host.Behaviours ().First (b => b.GetType ().Name == target[0]);
	Host.Safe (() => {
		switch (words.FirstOrDefault ()) {
		case "wait":
			Host.Run (float.Parse (words[1]));
			break;
		case "key":
			Host.Press (Enum.Parse<KeyCode> (words[1], true));
			break;
		case "click":
			var c = Find ();
			c.GetType ().GetMethod (target[1]).Invoke (c, null);
			break;
		case "set":
			var o = Find ();
			var field = o.GetType ().GetField (target[1]);
			field.SetValue (o, Convert.ChangeType (words[2], field.FieldType));
			break;
		case "show":
			Console.WriteLine ($"Scene {SceneManager.GetActiveScene ().name}, timeScale {Time.timeScale}");
			Console.WriteLine (string.Join (", ", Host.prefs.Select (p => p.Key + " = " + p.Value)));
			foreach (var g in GameObject.all.Where (g => g.Live))
				Console.WriteLine ("  " + g.name + ": " + string.Join (", ", g.comps.Select (Describe)));
			break;
		default:
			Console.WriteLine ("Unknown command: " + line);
			break;
		}
	});
}

static string Describe (Component c) => c.GetType ().Name + (c is Behaviour { enabled: false } ? " (disabled)" : "") + c switch {
	Text t => $" \"{t.text}\" {t.color}",
	Button b => " interactable " + b.interactable,
	Light l => " shadows " + l.shadows,
	Transform t => $" scale {t.localScale} rotation {t.eulerAngles}",
	_ => ""
};
