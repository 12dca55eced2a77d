// Stand-in for the Unity engine, not Unity itself: the components and services the scripts use.
// No physics simulation, rendering or sound output: the host reports contacts, raycasts hit the
// quads that CreatePrimitive makes, and an AudioSource writes "sound: NAME" for each clip it starts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Host.sObjects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.camera).FirstOrDefault(c => c != null); }
		}

		/// <summary>From the camera's position through the pixel, by its pose, field of view and the screen's aspect.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Vector3 d = new Vector3((2f * position.x / Screen.width - 1f) * h * Screen.width / Screen.height, (2f * position.y / Screen.height - 1f) * h, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>The nearest enabled quad collider on the mask's layers, triggers included.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = Mathf.Infinity };
			foreach (GameObject go in Host.sObjects)
			{
				Collider c = go.collider;
				if (c == null || !c.mbQuad || !c.enabled || !go.activeInHierarchy || (layerMask & 1 << go.layer) == 0)
					continue;
				Transform t = go.transform;
				Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
				float k = d.z == 0f ? -1f : -o.z / d.z;
				Vector3 p = o + d * k;
				if (k < 0f || Mathf.Abs(p.x) > 0.5f || Mathf.Abs(p.y) > 0.5f)
					continue;
				Vector3 w = t.TransformPoint(p);
				float f = Vector3.Distance(ray.origin, w);
				if (f <= maxDistance && f < hitInfo.distance)
					hitInfo = new RaycastHit { point = w, distance = f, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		internal bool mbQuad;
	}

	public sealed class Collision
	{
		public readonly Collider collider;

		public Collision(Collider collider) { this.collider = collider; }
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public Vector3 velocity, angularVelocity;
	}

	public class Renderer : Behaviour { }

	public sealed class MeshRenderer : Renderer { }

	public sealed class ClothRenderer : Renderer { }

	public sealed class InteractiveCloth : Behaviour { }

	/// <summary>Has no clips: every clip it plays lasts clipLength seconds.</summary>
	public sealed class Animation : Behaviour
	{
		public float clipLength = 0.5f;
		float mfEnd = -1f;

		public bool Play(string animation) { mfEnd = Time.time + clipLength; return true; }
		public bool isPlaying { get { return Time.time < mfEnd; } }
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Linear between keys, held flat outside them.</summary>
	public sealed class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0f;
			int i = Array.FindIndex(keys, k => k.time > time);
			if (i <= 0)
				return i == 0 ? keys[0].value : keys[keys.Length - 1].value;
			Keyframe a = keys[i - 1], b = keys[i];
			return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
		}
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture { }

	public sealed class Material : Object
	{
		public Texture mainTexture;
	}

	/// <summary>Placed in viewport coordinates by its transform; pixelInset is its rectangle in pixels around that point.</summary>
	public class GUIElement : Behaviour
	{
		public Rect pixelInset = new Rect(-32f, -32f, 64f, 64f);

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			return enabled && gameObject.activeInHierarchy
				&& new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public sealed class GUIText : GUIElement
	{
		public string text = string.Empty;
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool mbMute, mbPlaying;

		/// <summary>Unmuting a source that is playing makes its clip heard again.</summary>
		public bool mute
		{
			get { return mbMute; }
			set { mbMute = value; if (!value && mbPlaying) Sound(clip); }
		}

		public void Play() { mbPlaying = true; Sound(clip); }

		public void PlayOneShot(AudioClip clip, float volumeScale) { Sound(clip); }

		void Sound(AudioClip pClip)
		{
			if (!mbMute && pClip != null)
				Console.WriteLine("sound: " + pClip.name);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public static class Input
	{
		internal static bool sbPressed, sbWasPressed, sbBack;

		public static bool multiTouchEnabled;
		public static Vector3 mousePosition;

		public static bool GetMouseButton(int button) { return sbPressed; }
		public static bool GetMouseButtonDown(int button) { return sbPressed && !sbWasPressed; }
		public static bool GetMouseButtonUp(int button) { return !sbPressed && sbWasPressed; }
		public static bool GetKeyUp(KeyCode key) { return sbBack; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> sInts = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) { int v; return sInts.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { sInts[key] = value; }
		public static void DeleteAll() { sInts.Clear(); }
	}

	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.sPendingLevel = name; }

		/// <summary>Ends the host's loop.</summary>
		public static void Quit() { Host.HasQuit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
