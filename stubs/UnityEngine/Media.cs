// Stand-in for the Unity engine: sprites, sounds, animations and the UI components. There is no
// art, sound or animation here: each keeps the state that a text screen can show.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Bounds bounds;

		public Sprite (string name, float width, float height)
		{
			this.name = name;
			bounds.size = new Vector3 (width, height, 0f);
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;

		/// <summary>
		/// The sprite's size as scaled by the object.
		/// </summary>
		public Bounds bounds
		{
			get {
				Vector3 scale = transform.localScale;
				return new Bounds { size = new Vector3 (sprite.bounds.size.x * System.Math.Abs (scale.x), sprite.bounds.size.y * System.Math.Abs (scale.y), 0f) };
			}
		}
	}

	/// <summary>
	/// A blank placeholder clip that lasts one second.
	/// </summary>
	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip current;
		bool playing;
		long started;
		public bool loop;

		/// <summary>
		/// A sound plays for its clip's length (a second without a clip); a looping one until it
		/// is paused.
		/// </summary>
		public bool isPlaying
		{
			get { return playing && (loop || Host.Now - started < (current == null ? 1f : current.length) * 1000); }
		}

		/// <summary>
		/// Setting the clip stops what was playing.
		/// </summary>
		public AudioClip clip
		{
			get { return current; }
			set {
				current = value;
				playing = false;
			}
		}

		public void Play ()
		{
			playing = true;
			started = Host.Now;
		}

		public void Pause ()
		{
			playing = false;
		}
	}

	/// <summary>
	/// There are no animation clips: Play keeps the name of the state.
	/// </summary>
	public class Animator : Behaviour
	{
		public string State { get; internal set; }

		public void Play (string stateName)
		{
			State = stateName;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		Sprite replacement;
		public Sprite sprite;

		public Sprite overrideSprite
		{
			get { return replacement ?? sprite; }
			set { replacement = value; }
		}
	}

	public class Button : Behaviour
	{
	}
}
