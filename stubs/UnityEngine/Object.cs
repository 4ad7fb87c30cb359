// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform): only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other) || (other == null && destroyed);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Cloner.Clone (original);
		}

		/// <summary>
		/// Destruction is immediate and OnDestroy is never called, whereas Unity defers destruction
		/// until after the current Update loop and calls OnDestroy; here the object tests false at
		/// once.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (!o) {
				return;
			}
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray ()) {
					Destroy (child.gameObject);
				}
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
				go.transform.SetParent (null);
				EngineHost.objects.Remove (go);
			} else {
				Component c = o as Component;
				if (c != null) {
					c.gameObject.components.Remove (c);
				}
			}
			o.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object o)
		{
			GameObject go = o as GameObject;
			if (go == null && o is Component) {
				go = ((Component)o).gameObject;
			}
			if (go != null) {
				go.kept = true;
			}
		}

		public static Object FindObjectOfType (Type type)
		{
			return EngineHost.Live ().SelectMany (g => g.components).FirstOrDefault (c => type.IsInstanceOfType (c) && c.gameObject.activeInHierarchy);
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return EngineHost.Live ().SelectMany (g => g.components).OfType<T> ().Where (c => (c as Component).gameObject.activeInHierarchy).ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool kept;
		Transform ownTransform;

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			// Every GameObject gets a RectTransform, where Unity gives a plain Transform to a new
			// GameObject.
			ownTransform = new RectTransform ();
			ownTransform.gameObject = this;
			components.Add (ownTransform);
			EngineHost.objects.Add (this);
		}

		public Transform transform { get { return ownTransform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Only the flag changes; OnEnable and OnDisable are not called as in Unity.
			active = value;
			if (value) {
				EngineHost.AwakeActive (this);
			}
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> ()
		{
			T found = GetComponent<T> ();
			if (found != null) {
				return found;
			}
			foreach (Transform child in transform.children) {
				found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null) {
					return found;
				}
			}
			return default (T);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			if (typeof (Transform).IsAssignableFrom (type)) {
				return transform;
			}
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			EngineHost.Added (c);
			return c;
		}

		public static GameObject Find (string name)
		{
			// The whole name is compared, so a path with '/' that Unity's Find walks through the
			// hierarchy matches only an object named that way.
			return EngineHost.Live ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public void SendMessage (string methodName)
		{
			EngineHost.Send (gameObject, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage (string methodName, object value)
		{
			EngineHost.Send (gameObject, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			EngineHost.Send (gameObject, methodName, null, false, options);
		}

		internal virtual void Cloned ()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			EngineHost.invokes.Add (new EngineHost.Pending { owner = this, method = methodName, at = Time.time + time });
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return EngineHost.StartCoroutine (this, routine);
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Vector3 position {
			// World position is the plain sum of local positions, ignoring each parent's rotation
			// and scale, which Unity applies.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
			position = world;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		public Vector2 anchoredPosition {
			// Taken as localPosition; in Unity it is the pivot's position relative to the anchors,
			// which this stub ignores.
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}
}
