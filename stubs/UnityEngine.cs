// Stand-in for the Unity engine (UnityEngine): only the classes and members that the game's scripts
// call, doing what the scripts rely on. What a screen and a speaker would show is one line each on
// standard output. The player loop and the host's entry points are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// The scripts destroy only whole GameObjects; it happens at the end of the frame.
		public static void Destroy(Object obj) { ((GameObject)obj).dying = true; }
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept, dying;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool CompareTag(string value) { return tag == value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			if (component is MonoBehaviour behaviour && active && !Engine.building)
				Engine.Enable(behaviour);
			return component;
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (!Engine.building)
				Engine.Activated(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { routine.done = true; }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.time + time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, realtime, endOfFrame;
		internal double due;
		internal int frame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public sealed class WaitForEndOfFrame { }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

		public override string ToString() { return "(" + Engine.Number(x) + ", " + Engine.Number(y) + ", " + Engine.Number(z) + ")"; }
	}

	// Holds the Euler angles; the scripts only copy rotations from one transform to another.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public override string ToString() { return "(" + Engine.Number(r) + ", " + Engine.Number(g) + ", " + Engine.Number(b) + ", " + Engine.Number(a) + ")"; }
	}

	// No parenting: position is localPosition.
	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

		public Vector3 position { get { return localPosition; } set { localPosition = value; } }
		public Quaternion localRotation
		{
			get { return new Quaternion { eulerAngles = localEulerAngles }; }
			set { localEulerAngles = value.eulerAngles; }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity;

		// A force of one physics step on a body of mass 1; Engine moves the body each frame.
		public void AddForce(Vector3 force) { velocity = velocity + force * Time.fixedDeltaTime; }
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}
	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class Camera : Behaviour { }

	public class TextMesh : Component
	{
		string value;

		public string text
		{
			get { return value; }
			set
			{
				this.value = value;
				if (!Engine.building)
					Engine.Log("text " + name + " \"" + value + "\"");
			}
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public string state { get; private set; }

		public void CrossFade(string stateName, float transitionDuration)
		{
			state = stateName;
			Engine.Log("anim " + name + " " + stateName);
		}
	}

	public class AudioClip : Object
	{
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// isPlaying holds from Play until the clip's length has passed in real time, unless it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		bool playing, looping;
		double startedAt;

		public bool isPlaying { get { return playing && (looping || Engine.realtime < startedAt + clip.length); } }

		// A clip that has already ended does not start again when loop is turned on.
		public bool loop
		{
			get { return looping; }
			set
			{
				playing = isPlaying;
				looping = value;
			}
		}

		public void Play()
		{
			playing = true;
			startedAt = Engine.realtime;
			Engine.Log("audio " + name + " plays " + clip.name + " at volume " + Engine.Number(volume));
		}

		public void Stop() { playing = false; }

		public void PlayOneShot(AudioClip oneShot)
		{
			Engine.Log("audio " + name + " one shot " + oneShot.name + " at volume " + Engine.Number(volume));
		}
	}

	public static class AudioListener
	{
		static bool paused;

		public static bool pause
		{
			get { return paused; }
			set
			{
				paused = value;
				Engine.Log("audio listener " + (value ? "paused" : "resumed"));
			}
		}
	}

	public class ParticleSystem : Component
	{
		public void Play() { Engine.Log("particle " + name); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Random
	{
		public static int Range(int min, int max) { return max > min ? Engine.random.Next(min, max) : min; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message + ""); }
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode down, up;
		internal static bool mouseUp;

		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return 0; } }
		public static bool GetKeyDown(KeyCode key) { return key == down; }
		public static bool GetKeyUp(KeyCode key) { return key == up; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080, sleepTimeout = -2;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum SystemLanguage { Arabic, Chinese, Dutch, English, French, German, Japanese, Korean, Russian, Spanish, Unknown }

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.Unknown;
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.pending = index; }
	}

	// Kept in a text file, a "key value" line each, written on every change.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string[] pair in File.ReadAllLines(path).Select(line => line.Split(' ')))
					values[pair[0]] = int.Parse(pair[1], CultureInfo.InvariantCulture);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			File.WriteAllLines(file, values.Select(pair => pair.Key + " " + pair.Value));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public struct Ray { }
	public struct RaycastHit { }
}
