// Stand-in for the Unity engine's built-in components and assets that the game uses: an
// orthographic Camera, Canvas, Animator playing the host's clips as animation events, an
// AudioSource that names each clip it plays, 2D collider and sprite sizes, and the camera device
// (WebCamTexture with one stand-in device).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Orthographic: orthographicSize is half the screen's height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		internal float UnitsPerPixel => 2 * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint (Vector3 position) => new Vector3 (
			transform.position.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
			transform.position.y + (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint (Camera cam, Vector3 worldPoint) => new Vector2 (
			(worldPoint.x - cam.transform.position.x) / cam.UnitsPerPixel + Screen.width / 2f,
			(worldPoint.y - cam.transform.position.y) / cam.UnitsPerPixel + Screen.height / 2f);
	}

	public class Canvas : Behaviour
	{
	}

	/// <summary>SetTrigger plays the host's clip for that trigger: its events, in time order, go by SendMessage to this object when due.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, (float time, string method, string argument)[]> clips = new Dictionary<string, (float, string, string)[]> ();
		(float time, string method, string argument)[] playing;
		float startTime;
		int next;

		public void SetTrigger (string name)
		{
			if (clips.TryGetValue (name, out var clip)) {
				playing = clip;
				startTime = Time.timeSinceLevelLoad;
				next = 0;
			}
		}

		internal void Tick ()
		{
			while (playing != null && next < playing.Length && playing [next].time <= Time.timeSinceLevelLoad - startTime + 0.001f) {
				var e = playing [next++];
				gameObject.SendMessage (e.method, e.argument);
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	/// <summary>The speaker: each clip played writes its name.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip) => Debug.Log ("[sound] " + clip.name);
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size;

		public Bounds bounds => new Bounds (transform.position, size);
	}

	public class SpriteRenderer : Component
	{
		public Vector2 size;

		public Bounds bounds => new Bounds (transform.position, size);
	}

	public class Texture : Object
	{
	}

	public struct WebCamDevice
	{
		public string name;
	}

	public class WebCamTexture : Texture
	{
		public WebCamTexture (string deviceName)
		{
			name = deviceName;
		}

		public static WebCamDevice[] devices => new [] { new WebCamDevice { name = "Stand-in camera" } };

		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;

		public void Stop () => isPlaying = false;
	}
}
