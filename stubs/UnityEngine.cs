// Stand-in for the Unity engine, which can't be had here. It renders nothing: it keeps the scene's
// objects and components, sends the scripts' messages by name, runs frames in scaled time, and
// loads scenes through builders that the example registers. Engine is the part the example and
// the tests drive in place of the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.Later(t, obj.Kill, null);
		}

		internal virtual void Kill() { destroyed = true; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		// A RectTransform among the types makes a UI object, whose transform is that RectTransform.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(type);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Component AddComponent(Type type)
		{
			var component = Attach((Component)Activator.CreateInstance(type));
			if (!Engine.loading && activeInHierarchy && component is MonoBehaviour behaviour)
				Engine.Wake(behaviour);
			return component;
		}

		Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		// Behaviours of objects that become active in the hierarchy get Awake (the first time) and OnEnable.
		public void SetActive(bool value)
		{
			var wasActive = Tree().Where(g => g.activeInHierarchy).ToList();
			// Deactivating sends nothing in this stub, whereas Unity sends OnDisable to the
			// behaviours of objects that leave the hierarchy.
			activeSelf = value;
			if (Engine.loading) return;
			foreach (var g in Tree().Where(g => g.activeInHierarchy && !wasActive.Contains(g)).ToList())
				g.Wake();
		}

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		internal void Wake()
		{
			foreach (var behaviour in GetComponents<MonoBehaviour>())
				Engine.Wake(behaviour);
		}

		/// <summary>
		/// Matches the name exactly, unlike Unity, where a name containing "/" is read as a
		/// hierarchy path.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		internal override void Kill()
		{
			base.Kill();
			foreach (var component in components)
				component.destroyed = true;
			foreach (var child in transform.children.ToList())
				child.gameObject.Kill();
			transform.SetParent(null);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public bool CompareTag(string tag) => gameObject.tag == tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent) {
				var component = t.GetComponent<T>();
				if (component != null) return component;
			}
			return default;
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition, eulerAngles;
		/// <summary>
		/// Only adds the local offsets up the chain, unlike Unity, which also applies the parents'
		/// rotation and scale.
		/// </summary>
		public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// Keeps localPosition unchanged, unlike Unity, whose one-argument SetParent adjusts the
		/// local values so the world position stays the same.
		/// </summary>
		public void SetParent(Transform parent)
		{
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}

		/// <summary>
		/// On a root object, parent is null and this throws, unlike Unity, which reorders the
		/// scene's root objects.
		/// </summary>
		public void SetAsFirstSibling()
		{
			parent.children.Remove(this);
			parent.children.Insert(0, this);
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition {
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// Setting enabled sends no OnEnable or OnDisable in this stub, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void Invoke(string methodName, float time) => Engine.Later(time, () => Engine.Send(this, methodName), this);
		public static void print(object message) => Debug.Log(message);
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }
	public class Canvas : Behaviour { }

	public class CanvasGroup : Component {
		public float alpha = 1f;
		public bool blocksRaycasts = true, interactable = true;
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class Sprite : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() => Debug.Log("Play " + clip?.name);
	}

	public static class AudioListener {
		public static bool pause;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		/// <summary>
		/// An empty argument list throws here, while Unity's Mathf.Min returns 0.
		/// </summary>
		public static float Min(params float[] values) => values.Min();
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which saves PlayerPrefs to
		/// disk.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application {
		public static event Action quitting;
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) => Engine.Load(Engine.scenes.IndexOf(name));
		public static void LoadLevel(int index) => Engine.Load(index);
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		/// <summary>
		/// Only logs and raises quitting; unlike Unity in a built player, nothing shuts down.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Quit");
			quitting?.Invoke();
		}
	}

	public class YieldInstruction {
		internal virtual bool waiting => false;
	}

	public class WaitForSeconds : YieldInstruction {
		readonly float end;
		public WaitForSeconds(float seconds) { end = Time.time + seconds; }
		internal override bool waiting => Time.time < end - Engine.epsilon;
	}

	public class WaitUntil : YieldInstruction {
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		internal override bool waiting => !predicate();
	}

	public class AsyncOperation {
		internal int scene;
		internal float started;
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}

	// What the real engine does around the scripts: scenes, frames, timers and triggers.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> scenes = new List<string>();
		public static float step = 0.02f;
		internal const float epsilon = 1e-4f;
		internal static bool loading;
		internal static event Action frame;
		static readonly List<Action> builders = new List<Action>();
		static readonly List<(float at, MonoBehaviour owner, Action act)> timers = new List<(float, MonoBehaviour, Action)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
		static float realtime;

		public static string scene => scenes[Application.loadedLevel];

		public static void AddScene(string name, Action build)
		{
			scenes.Add(name);
			builders.Add(build);
		}

		// Destroys the old scene's objects, builds the new one, then wakes what is active.
		internal static void Load(int index)
		{
			foreach (var g in objects.ToList())
				g.Kill();
			operations.Clear();
			Application.loadedLevel = index;
			loading = true;
			builders[index]();
			loading = false;
			foreach (var g in objects.Where(g => g.activeInHierarchy).ToList())
				g.Wake();
		}

		internal static AsyncOperation LoadAsync(string name)
		{
			var operation = new AsyncOperation { scene = scenes.IndexOf(name), started = realtime };
			operations.Add(operation);
			return operation;
		}

		internal static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken) {
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled) Send(behaviour, "OnEnable");
		}

		// Calls the script's method of that name, if it has one, with the arguments it takes.
		internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
		}

		internal static void Later(float delay, Action act, MonoBehaviour owner) => timers.Add((Time.time + delay, owner, act));

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine));
		}

		public static void Run(float seconds)
		{
			for (var frames = (int)Math.Round(seconds / step); frames > 0; frames--)
				Frame();
		}

		static bool Live(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
		static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(Live).ToList();

		static void Frame()
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			realtime += step;
			foreach (var m in Behaviours().Where(m => !m.started)) {
				m.started = true;
				Send(m, "Start");
			}
			foreach (var message in new[] { "FixedUpdate", "Update" })
				foreach (var m in Behaviours())
					if (Live(m)) Send(m, message);
			foreach (var timer in timers.Where(t => t.at <= Time.time + epsilon).ToList()) {
				timers.Remove(timer);
				if (timer.owner == null || !timer.owner.destroyed) timer.act();
			}
			foreach (var r in routines.ToList()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (!(r.routine.Current is YieldInstruction y && y.waiting) && !r.routine.MoveNext()) routines.Remove(r);
			}
			frame?.Invoke();
			foreach (var operation in operations.ToList()) {
				operation.progress = Math.Min(0.9f, (realtime - operation.started) * 0.9f);
				if (operation.progress >= 0.9f && operation.allowSceneActivation) {
					Load(operation.scene);
					break;
				}
			}
		}

		// A body walks into a trigger zone; says why nothing happened, or null.
		public static string Trigger(GameObject zone, GameObject body)
		{
			if (!zone.activeInHierarchy) return zone.name + " is inactive";
			if (!zone.GetComponent<Collider>().enabled) return zone.name + "'s collider is disabled";
			foreach (var behaviour in zone.GetComponents<MonoBehaviour>())
				Send(behaviour, "OnTriggerEnter", body.GetComponent<Collider>());
			return null;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = new Color(1f, 1f, 1f, 1f);
		public float fillAmount = 1f;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		/// <summary>
		/// A plain Action that callers invoke directly, where Unity's onClick is a UnityEvent that
		/// listeners are added to.
		/// </summary>
		public Action onClick;
	}

	public class ScrollRect : Behaviour {
		public Vector2 velocity;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadAsync(sceneName);
	}
}

namespace UnityEngine.Advertisements { }
