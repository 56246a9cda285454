// Stand-in for the Unity engine: stored settings, the screen, the pointer, the camera, the log and
// the scene loader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>
	/// Keeps values in memory and writes them to a plain key=value file on Save; the file is read
	/// back on first use. FilePath is the setting that points at the file.
	/// </summary>
	public static class PlayerPrefs
	{
		static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		public static string FilePath
		{
			get { return path; }
			set {
				path = value;
				values = null;
			}
		}

		static Dictionary<string, string> Values
		{
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (path)) {
						foreach (string line in File.ReadAllLines (path).Where (l => l.Contains ('='))) {
							values [line.Substring (0, line.IndexOf ('='))] = line.Substring (line.IndexOf ('=') + 1);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt (string key)
		{
			return Values.TryGetValue (key, out string value) && int.TryParse (value, out int number) ? number : 0;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value.ToString ();
		}

		public static string GetString (string key)
		{
			return GetString (key, string.Empty);
		}

		public static string GetString (string key, string defaultValue)
		{
			return Values.TryGetValue (key, out string value) ? value : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			Values [key] = value;
		}

		public static void Save ()
		{
			File.WriteAllLines (path, Values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public enum ScreenOrientation
	{
		Portrait,
		LandscapeLeft
	}

	/// <summary>
	/// A 1080x1920 portrait screen that turns to 1920x1080 in landscape.
	/// </summary>
	public static class Screen
	{
		static ScreenOrientation current = ScreenOrientation.Portrait;

		public static int width
		{
			get { return current == ScreenOrientation.Portrait ? 1080 : 1920; }
		}

		public static int height
		{
			get { return current == ScreenOrientation.Portrait ? 1920 : 1080; }
		}

		public static ScreenOrientation orientation
		{
			get { return current; }
			set { current = value; }
		}
	}

	/// <summary>
	/// The pointer, fed by the player: Press, Move and Release. The button reads as released in the
	/// one frame after Release.
	/// </summary>
	public static class Input
	{
		static bool held, released;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton (int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && released;
		}

		public static void Press (Vector3 point)
		{
			held = true;
			released = false;
			mousePosition = point;
		}

		public static void Move (Vector3 point)
		{
			mousePosition = point;
		}

		public static void Release ()
		{
			released = held;
			held = false;
		}

		internal static void EndFrame ()
		{
			released = false;
		}
	}

	/// <summary>
	/// An orthographic camera: orthographicSize is half the height of its view in world units.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get {
				GameObject found = GameObject.FindGameObjectWithTag ("MainCamera");
				return found == null ? null : found.GetComponent<Camera> ();
			}
		}

		float Unit
		{
			get { return orthographicSize * 2f / Screen.height; }
		}

		public Ray ScreenPointToRay (Vector3 pos)
		{
			Vector3 centre = transform.position;
			return new Ray (new Vector3 (centre.x + (pos.x - Screen.width / 2f) * Unit, centre.y + (pos.y - Screen.height / 2f) * Unit, centre.z), new Vector3 (0f, 0f, 1f));
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3 ((position.x - centre.x) / Unit + Screen.width / 2f, (position.y - centre.y) / Unit + Screen.height / 2f, position.z - centre.z);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// There is no browser or store here: an opened address is printed.
	/// </summary>
	public static class Application
	{
		public static void OpenURL (string url)
		{
			Console.WriteLine ("Open URL: " + url);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Scenes are built in code by the player, which registers one builder per build index.
	/// </summary>
	public static class SceneManager
	{
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action> ();

		public static void LoadScene (int sceneBuildIndex)
		{
			Host.Load (Scenes [sceneBuildIndex]);
		}
	}
}
