using System;
using UnityEngine;

namespace CameraShooting
{
	/// <summary>
	/// One live instance of T, made on first use: from the prefab that T's [Prefab] names, else on
	/// a new GameObject named after T.
	/// </summary>
	public class SingletonMonoBehavior<T> : MonoBehaviour where T : SingletonMonoBehavior<T>
	{
		private static T instance;

		/// <summary>
		/// Set in Awake before base.Awake() to keep the object across scene loads.
		/// </summary>
		protected bool Persistent { get; set; }

		public static T Instance {
			get {
				if (instance == null) {
					var attribute = (PrefabAttribute)Attribute.GetCustomAttribute (typeof(T), typeof(PrefabAttribute));
					var prefab = attribute == null ? null : Resources.Load<GameObject> (attribute.Name);
					var obj = prefab != null ? Instantiate (prefab) : new GameObject (typeof(T).Name);
					instance = obj.GetComponent<T> () ?? obj.AddComponent<T> ();
				}
				return instance;
			}
		}

		protected virtual void Awake ()
		{
			instance = (T)this;
			if (Persistent) {
				DontDestroyOnLoad (gameObject);
			}
		}
	}
}
