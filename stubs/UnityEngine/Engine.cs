// A plain stand-in for the Unity engine: only what the scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static Dictionary<string, Action> levels = new();
		internal static List<GameObject> objects = new();
		internal static List<MonoBehaviour> behaviours = new();
		internal const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new();
		static HashSet<(Collider2D, Collider2D)> touching = new();
		internal static double time;
		internal static string pending;

		public static List<GameObject> Live => objects.Where(o => o.activeInHierarchy).ToList();

		public static void Frame() {
			if(pending != null){
				Remove(objects.Where(o => !o.kept).ToList());
				levels[pending]();
				Application.loadedLevelName = pending;
				pending = null;
			}
			// Only activeInHierarchy is checked, so a behaviour with enabled set false still gets
			// Awake, Start, Update and FixedUpdate, unlike Unity, which skips Start and Update for
			// disabled behaviours.
			List<MonoBehaviour> live = behaviours.Where(b => b.gameObject.activeInHierarchy).ToList();
			foreach(MonoBehaviour b in live.Where(b => !b.started)){
				b.started = true;
				Send(b, "Awake");
				Send(b, "Start");
			}
			foreach(MonoBehaviour b in live) Send(b, "Update");
			foreach(MonoBehaviour b in live) Send(b, "FixedUpdate");
			Step();
			foreach(var r in routines.Where(r => r.due <= time).ToList()){
				routines.Remove(r);
				Run(r.owner, r.routine);
			}
			Remove(objects.Where(Dying).ToList());
			Input.released.Clear();
			time += 0.02;
		}

		static bool Dying(GameObject o) => o.destroyAt <= time || (o.transform.parent != null && Dying(o.transform.parent.gameObject));

		static void Remove(List<GameObject> gone) {
			objects.RemoveAll(gone.Contains);
			behaviours.RemoveAll(b => gone.Contains(b.gameObject));
			routines.RemoveAll(r => gone.Contains(r.owner.gameObject));
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine) {
			if(routine.MoveNext())
				routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static void Send(MonoBehaviour b, string message, params object[] args) => b.GetType().GetMethod(message, all)?.Invoke(b, args);

		static void Step() {
			List<Collider2D> cols = new();
			HashSet<(Collider2D, Collider2D)> now = new();
			foreach(GameObject o in Live){
				Rigidbody2D body = o.rigidbody2D;
				if(body != null)
					o.transform.localPosition += body.velocity * 0.02f;
				cols.AddRange(o.components.OfType<Collider2D>());
			}
			for(int i = 0; i < cols.Count; i++){
				for(int j = i + 1; j < cols.Count; j++){
					Collider2D a = cols[i], b = cols[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					// Contact is a plain box-overlap test on any two live colliders, with no
					// Rigidbody2D needed and no pushing apart, unlike Unity's physics.
					if(Mathf.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Mathf.Abs(p.y - q.y) * 2 < a.size.y + b.size.y && now.Add((a, b))
						&& !touching.Contains((a, b)) && a.stepped && b.stepped){
						Hit(a, b);
						Hit(b, a);
					}
				}
			}
			foreach(Collider2D c in cols) c.stepped = true;
			touching = now;
		}

		static void Hit(Collider2D self, Collider2D other) {
			foreach(MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, collider = other });
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// Only a GameObject can be copied here, because the cast throws for a Component, whereas
		/// Unity's Instantiate also accepts components.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<object, object> map = new();
			GameObject copy = Copy((GameObject)original, map);
			foreach(object o in map.Values)
				for(Type t = o.GetType(); t != typeof(object); t = t.BaseType)
					foreach(FieldInfo f in t.GetFields(Engine.all | BindingFlags.DeclaredOnly))
						if(f.GetValue(o) is object v && map.TryGetValue(v, out object inner))
							f.SetValue(o, inner);
			copy.active = true;
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map) {
			List<GameObject> children = Engine.objects.Where(o => o.transform.parent == original.transform).ToList();
			GameObject copy = (GameObject)original.MemberwiseClone();
			map[original] = copy;
			copy.components = original.components.Select(c => {
				Component clone = (Component)c.MemberwiseClone();
				map[c] = clone;
				if(clone is MonoBehaviour b) Engine.behaviours.Add(b);
				return clone;
			}).ToList();
			Engine.objects.Add(copy);
			foreach(GameObject child in children) Copy(child, map);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) {
			GameObject o = obj as GameObject ?? ((Component)obj).gameObject;
			o.destroyAt = Math.Min(o.destroyAt, Engine.time + t);
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
		public static T FindObjectOfType<T>() where T : Object => Engine.Live.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new();
		internal bool active = true, kept;
		internal double destroyAt = double.MaxValue;

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if(c is MonoBehaviour b) Engine.behaviours.Add(b);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live.FirstOrDefault(o => o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		/// <summary>
		/// Position is parent position plus local offset only, with parent rotation and scale
		/// ignored, unlike Unity's Transform.
		/// </summary>
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value + parent.position * -1;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public void AddForce(Vector2 force) => velocity = (Vector3)velocity + force * 0.02f;
	}

	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
		internal bool stepped;
	}

	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
	}

	public class Sprite : Object {}
	public class AudioClip : Object {}
	public class TextMesh : Component { public string text; }
	public class Material { public Color color; }

	public class SpriteRenderer : Component {
		public Sprite sprite;
		Material shared;
		public Material material => shared ??= new Material();
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// Prints the clip's name instead of playing audio, which is how the tests detect which
		/// song started.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine(clip.name);
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) => Engine.pending = name;
	}

	public static class Input {
		internal static HashSet<string> released = new();
		static Dictionary<string, float> axes = new();
		public static bool GetKeyUp(string key) => released.Contains(key);
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static void Release(string key) => released.Add(key);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random {
		static System.Random random = new();
		public static float value => (float)random.NextDouble();
		public static int Range(int min, int max) => min <= max ? random.Next(min, max) : random.Next(max + 1, min + 1);
		public static float Range(float min, float max) => min + value * (max - min);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public struct Color {
		public float r, g, b;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color red => new Color(1, 0, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color Lerp(Color from, Color to, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
	public class Button : Behaviour {}
}
