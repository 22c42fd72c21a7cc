// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not Unity itself: only the members that
// src/ and player/ call, run frame by frame as shared/DESIGN.md, "The engine stand-in", describes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, whereas Unity's indexer throws for an index
		/// outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * Math.Clamp(t, 0, 1);
	}

	public struct Color
	{
		public static Color green;
	}

	public enum KeyCode { Escape }

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Destruction here is immediate and takes only a GameObject. Unity waits for the end of
		/// the frame and also accepts a single component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			var go = (GameObject)obj;
			Engine.objects.Remove(go);
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
		}

		// A destroyed Object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object obj) => base.Equals(obj);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public GameObject parent;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (parent is null || parent.activeInHierarchy);

		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		/// <summary>
		/// These are plain fields here, so one coordinate can be set in place, as the roll command
		/// does. In Unity they are properties that return a copy, where such an assignment does not
		/// compile.
		/// </summary>
		public Vector3 position, localScale = new Vector3(1, 1, 1), eulerAngles;

		// Rotates about z, then x, then y, as Unity applies Euler angles.
		public Vector3 TransformDirection(Vector3 v)
		{
			Rotate(ref v.x, ref v.y, eulerAngles.z);
			Rotate(ref v.y, ref v.z, eulerAngles.x);
			Rotate(ref v.z, ref v.x, eulerAngles.y);
			return v;
		}

		static void Rotate(ref float a, ref float b, float degrees)
		{
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			(a, b) = ((float)(a * c - b * s), (float)(a * s + b * c));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public bool isPlaying => enabled && playing;

		public void Play() => playing = true;
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault();

		/// <summary>
		/// Offsets the camera position by the screen fraction from the centre, not Unity's camera
		/// projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x / Screen.width - 0.5f, p.y / Screen.height - 0.5f, p.z);
	}

	public class Sprite : Object { }

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

		// The nearest enabled box collider on an active object within maxDistance; a box that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float nearest = maxDistance;
			// Every enabled Collider counts as an axis-aligned box of its size, capsules included
			// and rotation ignored; Unity tests each collider's own shape.
			foreach (var box in Engine.Active<Collider>().Where(c => c.enabled))
			{
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					float min = box.transform.position[i] - box.size[i] / 2, max = min + box.size[i], o = origin[i], d = direction[i];
					inside &= o > min && o < max;
					if (Math.Abs(d) < 1e-6f)
					{
						if (o < min || o > max) far = -1;
						continue;
					}
					float t1 = (min - o) / d, t2 = (max - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near <= nearest)
				{
					nearest = near;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.output.WriteLine(message);

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Input
	{
		internal static KeyCode? down;

		public static bool GetKeyDown(KeyCode key) => down == key;
	}

	/// <summary>
	/// Only integers, kept in memory; Unity also stores floats and strings and keeps them between
	/// runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.GetValueOrDefault(key);

		public static void SetInt(string key, int value) => ints[key] = value;

		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool quit;

		public static void LoadLevel(int index) => Engine.pending = index;

		public static void LoadLevel(string name) => Engine.pending = Engine.scenes.FindIndex(s => s.name == name);

		public static void Quit()
		{
			quit = true;
			Engine.output.WriteLine("quit");
		}
	}

	// The host's side of the stand-in: the scene list, the loaded scene's objects and the frame loop.
	public static class Engine
	{
		public class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; }

		public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
		public static List<GameObject> objects = new List<GameObject>();
		public static TextWriter output;
		public static KeyCode? pressed;
		internal static int? pending;
		static List<Routine> routines = new List<Routine>();

		public static void Start(TextWriter writer)
		{
			output = writer;
			Time.timeScale = AudioListener.volume = 1;
			Application.quit = false;
			pressed = null;
			pending = null;
			Load(0);
		}

		// One frame of 1/50 s; input, such as a click, is delivered in it before the Updates.
		public static void Frame(Action input = null)
		{
			var behaviours = StartAll();
			Time.deltaTime = 0.02f * Time.timeScale;
			Input.down = pressed;
			pressed = null;
			input?.Invoke();
			foreach (var body in objects.SelectMany(g => g.components).OfType<Rigidbody>())
				body.transform.position += body.velocity * Time.deltaTime;
			var waiting = routines.ToList();
			behaviours.ForEach(b => Call(b, "Update"));
			foreach (var r in waiting)
				if ((r.wait -= Time.deltaTime) <= 1e-4f)
					Step(r);
			// Like Unity, a scene index that the build does not hold loads nothing.
			if (pending is int index && index < scenes.Count)
				Load(index);
			pending = null;
		}

		// Runs a coroutine to its next yield; a WaitForSeconds waits scaled time, anything else one frame.
		internal static void Step(Routine r)
		{
			routines.Remove(r);
			if (r.owner.destroyed || !r.body.MoveNext())
				return;
			r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
			routines.Add(r);
		}

		static void Load(int index)
		{
			objects.Clear();
			routines.Clear();
			Application.loadedLevel = index;
			output.WriteLine("scene " + index + " " + scenes[index].name);
			scenes[index].build();
			foreach (var b in Active<MonoBehaviour>().ToList())
				Call(b, "Awake");
			StartAll();
		}

		// The components of type T on objects active in the hierarchy.
		internal static IEnumerable<T> Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

		// Start runs once on each enabled behaviour of an active object, before its first Update.
		static List<MonoBehaviour> StartAll()
		{
			var behaviours = Active<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			return behaviours;
		}

		static void Call(MonoBehaviour b, string method) =>
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public bool interactable = true;
		public Action onClick;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
