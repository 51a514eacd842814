// A plain stand-in for the Unity engine (UnityEngine), with only what the game's scripts and the host call.
// It is not the engine: Engine below is its player loop, driven by the host one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// the host's builders, one a scene name
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static string building, next;
		internal static readonly List<string> unloading = new List<string>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static int frames;
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static void Load(string scene)
		{
			foreach (var o in objects) o.destroyed = true;
			objects.Clear();
			building = scene;
			builders[scene]();
		}

		// one frame: Start once for each new script, then Update, then coroutines, then the scene changes asked for
		public static void Frame()
		{
			Time.time = ++frames * Time.deltaTime;
			// Only Start and Update are called here. Unity also calls Awake, OnEnable, LateUpdate
			// and other messages.
			var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			// No script here has an enabled flag that is checked. Unity skips Update for a
			// disabled behaviour.
			foreach (var b in behaviours.Where(b => b.gameObject.activeInHierarchy)) Call(b, "Update");
			for (int i = routines.Count - 1; i >= 0; i--)
				if (routines[i].owner.gone) routines.RemoveAt(i);
				else if (Time.time + 1e-4f >= routines[i].until) Resume(i);
			Input.down.Clear();
			Input.mouse[0] = Input.mouse[1] = false;
			Input.scroll = 0;
			foreach (var o in objects.Where(o => unloading.Contains(o.scene)).ToList())
			{
				o.destroyed = true;
				objects.Remove(o);
			}
			unloading.Clear();
			if (next != null)
			{
				string scene = next;
				next = null;
				Load(scene);
			}
		}

		// an exception thrown by a script is printed and the frame goes on
		static void Call(object script, string method)
		{
			try { script.GetType().GetMethod(method, Any, Type.EmptyTypes)?.Invoke(script, null); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, string method)
		{
			routines.Add((owner, (IEnumerator)owner.GetType().GetMethod(method, Any).Invoke(owner, null), 0));
			Resume(routines.Count - 1);
		}

		static void Resume(int i)
		{
			var r = routines[i];
			try
			{
				if (r.routine.MoveNext()) routines[i] = (r.owner, r.routine, Time.time + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0));
				else routines.RemoveAt(i);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				routines.RemoveAt(i);
			}
		}
	}

	public class Object
	{
		// a destroyed object equals null, as in the engine
		internal virtual bool gone => false;
		public static bool operator ==(Object a, Object b) => a is null || a.gone ? b is null || b.gone : (object)a == b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		internal readonly string scene = Engine.building;
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		internal override bool gone => destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string value) => tag == value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// itself, then its active children, depth first
		public T GetComponentInChildren<T>() => activeInHierarchy && GetComponent<T>() is T c ? c
			: transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(t => t != null);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		internal override bool gone => gameObject.gone;
		public bool CompareTag(string value) => gameObject.CompareTag(value);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}

	public class Transform : Component
	{
		Transform p;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Transform parent
		{
			get => p;
			set
			{
				p?.children.Remove(this);
				p = value;
				p?.children.Add(this);
			}
		}

		// a child's position follows its parent's
		public Vector3 position
		{
			// Only the parent's position is added here. Unity also applies the parents' rotation
			// and scale, and rotation is a plain field that nothing reads.
			get => p is null ? local : p.position + local;
			set => local = p is null ? value : value - p.position;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Round(float f) => MathF.Round(f);

		// gradient noise: smooth, 0..1, 0.5 on whole coordinates
		public static float PerlinNoise(float x, float y)
		{
			int i = (int)MathF.Floor(x), j = (int)MathF.Floor(y);
			float u = x - i, v = y - j;
			float Corner(int a, int b)
			{
				uint h = (uint)((i + a) * 73856093 ^ (j + b) * 19349663);
				h = (h ^ h >> 13) * 0x5bd1e995;
				float angle = (h ^ h >> 15) % 6283 / 1000f;
				return MathF.Cos(angle) * (u - a) + MathF.Sin(angle) * (v - b);
			}
			float su = u * u * (3 - 2 * u), sv = v * v * (3 - 2 * v);
			float bottom = Corner(0, 0) + (Corner(1, 0) - Corner(0, 0)) * su;
			float top = Corner(0, 1) + (Corner(1, 1) - Corner(0, 1)) * su;
			return Clamp(0.5f + (bottom + (top - bottom) * sv) * 0.7f, 0, 1);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is fixed here, so each frame advances time by exactly 0.02. In Unity it is the
		/// measured length of the frame.
		/// </summary>
		public static float time, deltaTime = 0.02f;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed here. In Unity it reflects the real window.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public enum KeyCode { Alpha0, Alpha1, Alpha2, Alpha3, Keypad0, Keypad1, Keypad2, Keypad3 }

	// set by the host for one frame; keys go by the engine's names: "0", "[0]" for the keypad, "escape", "w"
	public static class Input
	{
		public static readonly HashSet<string> down = new HashSet<string>(), held = new HashSet<string>();
		public static readonly bool[] mouse = new bool[2];
		public static float scroll;
		public static Vector3 mousePosition;

		/// <summary>
		/// An unknown key name gives false here. Unity throws an ArgumentException instead.
		/// </summary>
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key < KeyCode.Keypad0 ? $"{key - KeyCode.Alpha0}" : $"[{key - KeyCode.Keypad0}]");
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetMouseButtonDown(int button) => mouse[button];
		/// <summary>
		/// Any other axis gives 0 here. Unity reads its input settings and throws for a name that
		/// is not set up there.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
	}

	public class Camera : Component
	{
		/// <summary>
		/// The field of view is fixed at 60 here. In Unity it is a settable property of the camera.
		/// </summary>
		const float fieldOfView = 60;
		public static Camera main => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag("MainCamera"))?.GetComponent<Camera>();
		float focal => Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360);

		// the camera looks straight down; the screen's top is towards -z and its right towards -x
		public Ray ScreenPointToRay(Vector3 point) => new Ray(transform.position, new Vector3(Screen.width / 2f - point.x, -focal, Screen.height / 2f - point.y));

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			var d = point - transform.position;
			float k = focal / -d.y;
			return new Vector3(Screen.width / 2f - d.x * k, Screen.height / 2f - d.z * k, -d.y);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	// a box the size of its object's scale, round its position
	public class BoxCollider : Component { }

	public static class Physics
	{
		// the nearest active box that the ray meets
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float nearest = float.MaxValue;
			foreach (var o in Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<BoxCollider>() != null))
			{
				// The box is taken from the scale alone. Unity's BoxCollider has its own size and
				// center and follows rotation.
				Vector3 centre = o.transform.position, half = o.transform.localScale * 0.5f;
				float enter = 0, exit = nearest;
				for (int i = 0; i < 3; i++)
				{
					float a = (centre[i] - half[i] - ray.origin[i]) / ray.direction[i], b = (centre[i] + half[i] - ray.origin[i]) / ray.direction[i];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter <= exit)
				{
					nearest = enter;
					hit.transform = o.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public class Mesh
	{
		Vector3[] v = new Vector3[0];
		internal Vector3[] normals;
		internal Vector2[] uv;
		internal int[] triangles;

		// read as a copy, written back whole
		public Vector3[] vertices { get => (Vector3[])v.Clone(); set => v = (Vector3[])value.Clone(); }
		public void SetVertices(List<Vector3> inVertices) => v = inVertices.ToArray();
		public void SetNormals(List<Vector3> inNormals) => normals = inNormals.ToArray();
		/// <summary>
		/// The channel is ignored here, so all UVs go to one array. Unity writes to the channel it
		/// is given.
		/// </summary>
		public void SetUVs(int channel, List<Vector2> uvs) => uv = uvs.ToArray();
		/// <summary>
		/// The submesh is ignored here, and the indices are not checked. Unity validates them.
		/// </summary>
		public void SetTriangles(List<int> inTriangles, int submesh) => triangles = inTriangles.ToArray();
	}

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	// blank placeholders with a name
	public class Material
	{
		public string name;
	}

	public class Sprite
	{
		public string name;
	}

	public static class Application
	{
		public static void Quit() => Engine.quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
