// Stand-in for the Unity engine: the host's part of it. It keeps the live objects, sends the
// scripts their messages (Awake, OnEnable, OnDisable, Start, Update), fires pending Invoke and
// Destroy calls, and runs the frames that the player example asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const int FrameMilliseconds = 20;
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static bool Loading;
		internal static long Now;
		static readonly List<Call> Calls = new List<Call> ();

		class Call
		{
			public MonoBehaviour Owner;
			public string Method;
			public GameObject Doomed;
			public long Due;
		}

		/// <summary>
		/// One frame: the calls that are due, in the order they were made, then Start for scripts
		/// that have not started, then Update.
		/// </summary>
		public static void Frame ()
		{
			foreach (Call call in Calls.Where (c => c.Due <= Now).ToList ()) {
				if (!Calls.Remove (call)) {
					continue;
				}
				if (call.Doomed != null) {
					Remove (call.Doomed);
				} else {
					Send (call.Owner, call.Method);
				}
			}
			foreach (MonoBehaviour script in Live ()) {
				if (!script.Started && script.gameObject.activeInHierarchy) {
					script.Started = true;
					Send (script, "Start");
				}
			}
			foreach (MonoBehaviour script in Live ()) {
				if (script.Started && script.gameObject.activeInHierarchy) {
					Send (script, "Update");
				}
			}
			Input.EndFrame ();
			Now += FrameMilliseconds;
		}

		/// <summary>
		/// Removes every object and pending call and builds a scene; its active objects then wake.
		/// </summary>
		public static void Load (Action build)
		{
			foreach (GameObject go in Objects) {
				go.Destroyed = true;
			}
			Objects.Clear ();
			Calls.Clear ();
			Loading = true;
			build ();
			Loading = false;
			foreach (GameObject root in Objects.Where (go => go.transform.parent == null).ToList ()) {
				Refresh (root);
			}
		}

		static List<MonoBehaviour> Live ()
		{
			return Objects.Where (go => go.activeInHierarchy).SelectMany (go => go.Components.OfType<MonoBehaviour> ()).ToList ();
		}

		static List<GameObject> Tree (GameObject root)
		{
			List<GameObject> all = new List<GameObject> { root };
			foreach (Transform child in root.transform.Children) {
				all.AddRange (Tree (child.gameObject));
			}
			return all;
		}

		/// <summary>
		/// Tells the scripts of root and its children whose active state in the hierarchy changed:
		/// Awake the first time, then OnEnable, or OnDisable. An animator that becomes active again
		/// starts from no state, as before its first Play.
		/// </summary>
		internal static void Refresh (GameObject root)
		{
			if (Loading) {
				return;
			}
			foreach (GameObject go in Tree (root)) {
				bool active = go.activeInHierarchy;
				if (active == go.Notified) {
					continue;
				}
				go.Notified = active;
				if (active) {
					foreach (Animator animator in go.Components.OfType<Animator> ()) {
						animator.State = null;
					}
				}
				foreach (MonoBehaviour script in go.Components.OfType<MonoBehaviour> ().ToList ()) {
					if (active && !script.Awoken) {
						script.Awoken = true;
						Send (script, "Awake");
					}
					if (script.Awoken) {
						Send (script, active ? "OnEnable" : "OnDisable");
					}
				}
			}
		}

		internal static void Schedule (MonoBehaviour owner, string method, GameObject doomed, float seconds)
		{
			Calls.Add (new Call { Owner = owner, Method = method, Doomed = doomed, Due = Now + (long)Math.Round (seconds * 1000) });
		}

		internal static void Cancel (MonoBehaviour owner)
		{
			Calls.RemoveAll (c => c.Owner == owner);
		}

		internal static bool Pending (MonoBehaviour owner, string method)
		{
			return Calls.Exists (c => c.Owner == owner && c.Method == method);
		}

		internal static void Remove (GameObject go)
		{
			if (go == null || go.Destroyed) {
				return;
			}
			if (go.transform.parent != null) {
				go.transform.parent.Children.Remove (go.transform);
			}
			foreach (GameObject gone in Tree (go)) {
				gone.Destroyed = true;
				Objects.Remove (gone);
				Calls.RemoveAll (c => c.Doomed == gone || (c.Owner != null && c.Owner.gameObject == gone));
			}
		}

		/// <summary>
		/// Deep copy for Instantiate: the object, its children and their components with their
		/// field values; references into the copied hierarchy are pointed at the copies.
		/// </summary>
		internal static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag, Active = original.Active };
			copy.Components.Clear ();
			foreach (Component component in original.Components) {
				Component twin = component.Copy ();
				twin.gameObject = copy;
				copy.Components.Add (twin);
				map [component] = twin;
				if (twin is MonoBehaviour script) {
					script.Awoken = script.Started = false;
				}
			}
			map [original] = copy;
			copy.transform = copy.GetComponent<Transform> ();
			copy.transform.Children = new List<Transform> ();
			copy.transform.parent = parent;
			if (parent != null) {
				parent.Children.Add (copy.transform);
			}
			foreach (Transform child in original.transform.Children) {
				Copy (child.gameObject, copy.transform, map);
			}
			if (parent == null) {
				foreach (MonoBehaviour script in map.Values.OfType<MonoBehaviour> ()) {
					for (Type type = script.GetType (); type != typeof (MonoBehaviour); type = type.BaseType) {
						foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							if (field.GetValue (script) is Object value && map.TryGetValue (value, out Object twin)) {
								field.SetValue (script, twin);
							}
						}
					}
				}
			}
			return copy;
		}

		/// <summary>
		/// Calls a script's message or invoked method by name, as Unity does; an exception is
		/// printed and the game goes on.
		/// </summary>
		static void Send (MonoBehaviour script, string method)
		{
			MethodInfo info = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				info?.Invoke (script, null);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}
	}
}
