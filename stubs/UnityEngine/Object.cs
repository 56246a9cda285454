// Stand-in for the Unity engine: objects, components and transforms, with only the members that the
// game's scripts and the player example call. Written from those callers, not from Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be copied in this stub. Unity also accepts a component, clones
			// that component's object and returns the copy's component.
			GameObject copy = Host.Copy (original as GameObject, null, new Dictionary<Object, Object> ());
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			Host.Refresh (copy);
			return copy as T;
		}

		public static void Destroy (Object obj)
		{
			// The object is removed immediately, and a component passed here is ignored. Unity
			// removes a component, and it delays destruction until after the current Update loop.
			Host.Remove (obj as GameObject);
		}

		public static void Destroy (Object obj, float t)
		{
			Host.Schedule (null, null, obj as GameObject, t);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool Awoken, Started;

		public void Invoke (string methodName, float time)
		{
			Host.Schedule (this, methodName, null, time);
		}

		public void CancelInvoke ()
		{
			Host.Cancel (this);
		}

		public bool IsInvoking (string methodName)
		{
			return Host.Pending (this, methodName);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> Components = new List<Component> ();
		internal bool Active = true, Notified, Destroyed;

		public GameObject (string name)
		{
			this.name = name;
			// Every object here gets a RectTransform. In Unity, a plain GameObject gets a
			// Transform.
			transform = AddComponent<RectTransform> ();
			Host.Objects.Add (this);
		}

		public bool activeSelf
		{
			get { return Active; }
		}

		public bool activeInHierarchy
		{
			get { return Active && !Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			Active = value;
			Host.Refresh (this);
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in Components) {
				if (component is T found) {
					return found;
				}
			}
			return default (T);
		}

		public Component GetComponent (Type type)
		{
			return Components.Find (type.IsInstanceOfType);
		}

		public T[] GetComponents<T> ()
		{
			return Components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type componentType)
		{
			Component component = (Component)Activator.CreateInstance (componentType);
			component.gameObject = this;
			Components.Add (component);
			return component;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.Objects.FindAll (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition, eulerAngles;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		internal List<Transform> Children = new List<Transform> ();

		public Transform parent { get; internal set; }

		public int childCount
		{
			get { return Children.Count; }
		}

		public Transform GetChild (int index)
		{
			return Children [index];
		}

		public Vector3 position
		{
			// Positions add up along parents while ignoring the parents' rotation and scale,
			// unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent (Transform p)
		{
			SetParent (p, true);
		}

		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parent != null) {
				parent.Children.Remove (this);
			}
			parent = p;
			if (p != null) {
				p.Children.Add (this);
			}
			if (worldPositionStays) {
				position = world;
			}
			Host.Refresh (gameObject);
		}

		public void SetAsFirstSibling ()
		{
			if (parent != null) {
				parent.Children.Remove (this);
				parent.Children.Insert (0, this);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			// This stub ignores anchors and pivot, which Unity uses to place anchoredPosition.
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}
}
