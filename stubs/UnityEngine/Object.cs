// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with only the members that the game calls.
// Every GameObject's transform is a RectTransform; positions are world positions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// Unity's rule: a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);

		public static bool operator != (Object a, Object b) => !(a == b);

		public override bool Equals (object other) => other is Object o && this == o;

		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>A copy of the object in the scene: each component a new instance of its type with its public fields copied, then Awake.</summary>
		public static GameObject Instantiate (GameObject original, Vector3 position = default, Quaternion rotation = default)
		{
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			// With no position given the copy lands at the origin, unlike Unity's
			// Instantiate(original), which keeps the original's position.
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only the original's own components are copied, not its child objects; Unity clones
			// the whole hierarchy.
			foreach (var component in original.components.Where (c => !(c is Transform))) {
				var type = component.GetType ();
				var clone = (Component)Activator.CreateInstance (type);
				for (var t = type; t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType) {
					// Only public fields are copied; Unity also copies private fields marked
					// SerializeField.
					foreach (var field in t.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly)) {
						if (!field.IsDefined (typeof (NonSerializedAttribute), false) && !field.IsInitOnly) {
							field.SetValue (clone, field.GetValue (component));
						}
					}
				}
				copy.Attach (clone);
			}
			Engine.Awaken (copy);
			return copy;
		}

		/// <summary>
		/// The object and its children go at once, OnDestroy included; Unity destroys at the end of
		/// the frame.
		/// </summary>
		public static void Destroy (Object obj) => Engine.Destroy (obj as GameObject ?? ((Component)obj).gameObject);

		public static void DontDestroyOnLoad (Object target) => (target as GameObject ?? ((Component)target).gameObject).persistent = true;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		internal bool persistent, prefab;
		internal event Action destroyedActions;
		bool active = true;

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			Attach (new RectTransform ());
			Engine.objects.Add (this);
		}

		public Transform transform => (Transform)components [0];

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			active = value;
			Engine.Awaken (this);
		}

		internal void Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
		}

		internal void OnDestroyed () => destroyedActions?.Invoke ();

		public T AddComponent<T> () where T : Component
		{
			var component = Activator.CreateInstance<T> ();
			Attach (component);
			Engine.Awaken (this);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		/// <summary>This object always, then depth first the children whose activeSelf is true.</summary>
		public T[] GetComponentsInChildren<T> () => SelfAndActiveChildren ().SelectMany (g => g.components.OfType<T> ()).ToArray ();

		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();

		public T GetComponentInParent<T> ()
		{
			var component = GetComponent<T> ();
			return component != null || transform.parent == null ? component : transform.parent.gameObject.GetComponentInParent<T> ();
		}

		IEnumerable<GameObject> SelfAndActiveChildren () => new [] { this }.Concat (transform.children.Where (c => c.gameObject.activeSelf).SelectMany (c => c.gameObject.SelfAndActiveChildren ()));

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();

		/// <summary>Calls the method of that name, with the argument if it takes one, on every MonoBehaviour here.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			var received = false;
			foreach (var behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				received |= Engine.Call (behaviour, methodName, value);
			}
			if (!received) {
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();

		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();

		public T GetComponentInParent<T> () => gameObject.GetComponentInParent<T> ();
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation, localRotation;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
	}

	/// <summary>sizeDelta is in world units around the position; rotation does not turn the corners.</summary>
	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		public Vector2 sizeDelta;

		public void SetSizeWithCurrentAnchors (Axis axis, float size)
		{
			if (axis == Axis.Horizontal) {
				sizeDelta.x = size;
			} else {
				sizeDelta.y = size;
			}
		}

		/// <summary>Bottom-left, top-left, top-right, bottom-right.</summary>
		public void GetWorldCorners (Vector3[] corners) => Corners (corners, position);

		public void GetLocalCorners (Vector3[] corners) => Corners (corners, Vector3.zero);

		void Corners (Vector3[] corners, Vector3 centre)
		{
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			corners [0] = new Vector3 (centre.x - w, centre.y - h, centre.z);
			corners [1] = new Vector3 (centre.x - w, centre.y + h, centre.z);
			corners [2] = new Vector3 (centre.x + w, centre.y + h, centre.z);
			corners [3] = new Vector3 (centre.x + w, centre.y - h, centre.z);
		}
	}
}
