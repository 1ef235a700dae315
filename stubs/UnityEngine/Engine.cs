// Stand-in for the Unity engine's frame loop, scene loading, prefabs and the static services
// (Time, SceneManager, Resources, Application, Debug, Screen, Random, Mathf). Engine is the
// host's side: it registers scenes and prefabs, starts the first scene and steps frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const int FramesPerSecond = 30;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		internal static readonly HistoricalScheduler scheduler = new HistoricalScheduler ();
		static readonly DateTimeOffset origin = scheduler.Now;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static int frame, levelFrame;
		internal static string pendingScene;
		static bool building;

		/// <summary>The scene that is loaded now.</summary>
		public static string Scene { get; private set; }

		/// <summary>The builder makes the scene's objects; their Awake waits until it returns.</summary>
		public static void RegisterScene (string name, Action build) => scenes [name] = build;

		/// <summary>An object outside every scene, registered for Resources.Load when a path is given.</summary>
		public static GameObject Prefab (string name, string path = null)
		{
			var prefab = new GameObject (name) { prefab = true };
			objects.Remove (prefab);
			if (path != null) {
				prefabs [path] = prefab;
			}
			return prefab;
		}

		/// <summary>Destroys every object, those kept across loads too, and loads the scene at once.</summary>
		public static void Begin (string scene)
		{
			foreach (var obj in objects.ToList ()) {
				Destroy (obj);
			}
			Load (scene);
		}

		/// <summary>One frame: due Rx work, Start, Update, due animation events, a pending scene load.</summary>
		public static void Step ()
		{
			frame++;
			scheduler.AdvanceTo (origin + TimeSpan.FromSeconds ((double)frame / FramesPerSecond));
			foreach (var behaviour in Live<MonoBehaviour> ().Where (b => !b.started)) {
				if (IsLive (behaviour)) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (var behaviour in Live<MonoBehaviour> ().Where (b => b.started)) {
				if (IsLive (behaviour)) {
					Call (behaviour, "Update");
				}
			}
			foreach (var animator in Live<Animator> ()) {
				animator.Tick ();
			}
			if (pendingScene != null) {
				Load (pendingScene);
			}
		}

		/// <summary>The T components on the scene's active objects, in the order the objects were made.</summary>
		public static List<T> Live<T> () where T : Behaviour => objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToList ();

		static bool IsLive (MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.gameObject.activeInHierarchy && behaviour.awoken;

		static void Load (string name)
		{
			pendingScene = null;
			foreach (var obj in objects.Where (g => !g.persistent).ToList ()) {
				Destroy (obj);
			}
			levelFrame = frame;
			Scene = name;
			building = true;
			try {
				scenes [name] ();
			} finally {
				building = false;
			}
			foreach (var obj in objects.ToList ()) {
				Awaken (obj);
			}
		}

		/// <summary>Awake for the components not yet awake, when the object is active in a standing scene.</summary>
		internal static void Awaken (GameObject obj)
		{
			if (building || obj.prefab || obj.destroyed || !obj.activeInHierarchy) {
				return;
			}
			foreach (var behaviour in obj.components.OfType<MonoBehaviour> ().Where (b => !b.awoken).ToList ()) {
				behaviour.awoken = true;
				Call (behaviour, "Awake");
			}
			foreach (var child in obj.transform.children.ToList ()) {
				Awaken (child.gameObject);
			}
		}

		internal static void Destroy (GameObject obj)
		{
			if (obj.destroyed) {
				return;
			}
			obj.destroyed = true;
			objects.Remove (obj);
			foreach (var component in obj.components) {
				component.destroyed = true;
				if (component is MonoBehaviour behaviour && behaviour.awoken) {
					Call (behaviour, "OnDestroy");
				}
			}
			obj.OnDestroyed ();
			foreach (var child in obj.transform.children.ToList ()) {
				Destroy (child.gameObject);
			}
		}

		/// <summary>Calls a method found by name as Unity does, public or not, with the argument if it takes one.</summary>
		internal static bool Call (Component target, string name, object argument = null)
		{
			var key = (target.GetType (), name);
			if (!methods.TryGetValue (key, out var method)) {
				for (var type = target.GetType (); method == null && type != null; type = type.BaseType) {
					method = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				}
				methods [key] = method;
			}
			method?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new [] { argument }, null);
			return method != null;
		}
	}

	public static class Time
	{
		public static float timeSinceLevelLoad => (float)(Engine.frame - Engine.levelFrame) / Engine.FramesPerSecond;
	}

	public static class Resources
	{
		public static T Load<T> (string path) where T : Object => Engine.prefabs.TryGetValue (path, out var prefab) ? prefab as T : null;
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		static string dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "CameraShooting");

		/// <summary>Made on demand.</summary>
		public static string persistentDataPath {
			get {
				Directory.CreateDirectory (dataPath);
				return dataPath;
			}
			set => dataPath = value;
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
	}

	public static class Debug
	{
#if DEBUG
		public static bool isDebugBuild => true;
#else
		public static bool isDebugBuild => false;
#endif

		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random ();

		public static float Range (float min, float max) => min + (float)source.NextDouble () * (max - min);
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadScene (string sceneName) => Engine.pendingScene = sceneName;
	}
}
