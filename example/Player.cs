using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the player's part: loads scene 0, then reads one command a line (a button, a typed text, a
/// tap, a wait) and runs a frame after each, and prints what the screen shows on "show".
/// </summary>
public static class Player
{
	public static void Main (string[] args)
	{
		Start (args.Length > 0 ? args [0] : "PlayerPrefs.txt");
		string line;
		while ((line = Console.ReadLine ()) != null && Run (line)) {
		}
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// A fresh start of the game, with its stored settings in prefsFile.
	/// </summary>
	public static void Start (string prefsFile)
	{
		PlayerPrefs.FilePath = prefsFile;
		Screen.orientation = ScreenOrientation.Portrait;
		Input.Release ();
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Host.Frame ();
	}

	/// <summary>
	/// Runs one command; false when it is quit.
	/// </summary>
	public static bool Run (string line)
	{
		string[] words = line.Trim ().Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		try {
			return Run (words);
		} catch (Exception e) when (e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException) {
			Console.WriteLine ("Cannot run: " + line);
			return true;
		}
	}

	static bool Run (string[] words)
	{
		switch (words [0]) {
		case "quit":
			return false;
		case "wait":
			Wait (double.Parse (words [1], CultureInfo.InvariantCulture));
			return true;
		case "show":
			Show ();
			break;
		case "release":
			Input.Release ();
			break;
		case "type":
			Find (words [1])?.GetComponent<InputField> ().text = words.Length > 2 ? words [2] : string.Empty;
			break;
		case "tap":
			// As in the engine, only an object on screen gets the tap.
			GameObject tapped = Find (words [1]);
			if (tapped != null && !tapped.activeInHierarchy) {
				Console.WriteLine (tapped.name + " is not on screen");
				break;
			}
			Input.Press (Point (tapped));
			Call (tapped, "OnMouseDown", null);
			break;
		case "drag":
			Input.Move (Point (Find (words [1])));
			break;
		default:
			Call (Find (words [0]), words.Length > 1 ? words [1] : string.Empty, words.Length > 2 ? words [2] : null);
			break;
		}
		Host.Frame ();
		return true;
	}

	public static void Wait (double seconds)
	{
		for (int i = 0; i < Math.Round (seconds * 1000 / Host.FrameMilliseconds); i++) {
			Host.Frame ();
		}
	}

	/// <summary>
	/// The live object of that name, an active one first.
	/// </summary>
	public static GameObject Find (string name)
	{
		GameObject found = Host.Objects.Where (go => go.name == name).OrderBy (go => !go.activeInHierarchy).FirstOrDefault ();
		if (found == null) {
			Console.WriteLine ("No object named " + name);
		}
		return found;
	}

	static Vector3 Point (GameObject target)
	{
		return target == null ? Input.mousePosition : Camera.main.WorldToScreenPoint (target.transform.position);
	}

	/// <summary>
	/// What a button does: calls the method on the object's script, with an int or bool argument
	/// where the method takes one.
	/// </summary>
	static void Call (GameObject target, string name, string argument)
	{
		if (target == null) {
			return;
		}
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour> ()) {
			MethodInfo method = script.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				object[] arguments = method.GetParameters ().Select (p => Convert.ChangeType (argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
				try {
					method.Invoke (script, arguments);
				} catch (TargetInvocationException e) {
					Console.WriteLine (e.InnerException);
				}
				return;
			}
		}
		Console.WriteLine (target.name + " has no method " + name);
	}

	static void Show ()
	{
		Console.WriteLine ("Screen " + Screen.width + "x" + Screen.height);
		foreach (GameObject root in Host.Objects.Where (go => go.transform.parent == null).ToList ()) {
			Show (root.transform, 1);
		}
	}

	static void Show (Transform transform, int depth)
	{
		GameObject go = transform.gameObject;
		if (!go.activeInHierarchy) {
			return;
		}
		string line = new string (' ', depth * 2) + go.name;
		Text text = go.GetComponent<Text> ();
		InputField input = go.GetComponent<InputField> ();
		Image image = go.GetComponent<Image> ();
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
		Animator animator = go.GetComponent<Animator> ();
		AudioSource audio = go.GetComponent<AudioSource> ();
		if (text != null) {
			line += " text \"" + text.text.Replace ("\n", "\\n") + "\"";
		}
		if (input != null) {
			line += " input \"" + input.text + "\"";
		}
		if (image != null && image.overrideSprite != null) {
			line += " sprite " + image.overrideSprite.name + (image.enabled ? string.Empty : " (hidden)");
		}
		if (animator != null && animator.State != null) {
			line += " animation " + animator.State;
		}
		if (audio != null && audio.isPlaying) {
			line += " playing " + (audio.clip == null ? "sound" : audio.clip.name);
		}
		if (sprite != null || go.GetComponent<Camera> () != null) {
			line += (sprite == null ? string.Empty : " sprite " + sprite.sprite.name) + " at " + transform.position + " scale " + transform.localScale;
		}
		Console.WriteLine (line);
		for (int i = 0; i < transform.childCount; i++) {
			Show (transform.GetChild (i), depth + 1);
		}
	}
}
