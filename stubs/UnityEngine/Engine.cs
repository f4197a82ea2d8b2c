// Stand-in for the Unity engine (not Unity): the frame loop, coroutines, scenes, time, input, PlayerPrefs and the
// device, as far as src/ uses them. The host (example/) registers the scenes, sets each frame's input and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Lines the stand-ins printed (sounds, vibration, quality, ads), for the host to show.</summary>
		public static readonly List<string> Output = new List<string>();
		/// <summary>The scene's live objects, children included.</summary>
		public static List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		static List<(string name, Action build)> scenes;
		static readonly List<Routine> routines = new List<Routine>();
		internal static int pending = -1;
		internal static AsyncOperation loading;

		class Routine { public MonoBehaviour owner; public IEnumerator steps; public float wait; }

		public static void Log(string line) => Output.Add(line);

		/// <summary>Clears what outlives a load (PlayerPrefs, timeScale, output) and loads scene 0 of the build.</summary>
		public static void Boot(List<(string name, Action build)> build)
		{
			scenes = build;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Output.Clear();
			Load(0);
		}

		internal static int Index(string name) => scenes.FindIndex(s => s.name == name);

		static void Load(int index)
		{
			Objects = new List<GameObject>();
			routines.Clear();
			destroyed.Clear();
			pending = -1;
			loading = null;
			Application.loadedLevelName = scenes[index].name;
			scenes[index].build();
		}

		/// <summary>One frame of 0.02 s times timeScale: Start, FixedUpdate, Update, coroutines, OnGUI, then destroys and a load.</summary>
		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			var behaviours = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			if (Time.timeScale > 0) foreach (var b in behaviours) Call(b, "FixedUpdate");
			foreach (var b in behaviours) Call(b, "Update");
			foreach (var r in routines.ToList()) Step(r);
			GUI.drawn.Clear();
			foreach (var b in behaviours) Call(b, "OnGUI");
			Input.touches.Clear();
			Input.keys.Clear();
			destroyed.ForEach(Remove);
			destroyed.Clear();
			if (loading != null && loading.progress < 1) loading.progress = 1;
			else if (loading != null) pending = loading.level;
			if (pending >= 0) Load(pending);
		}

		/// <summary>Takes a prefab out of the scene, so that no frame reaches it.</summary>
		public static GameObject Prefab(GameObject g) { Remove(g); return g; }

		static void Remove(GameObject g)
		{
			Objects.Remove(g);
			routines.RemoveAll(r => r.owner.gameObject == g);
			g.transform.children.ForEach(c => Remove(c.gameObject));
		}

		internal static void Call(MonoBehaviour b, string method, object value = null)
		{
			var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator steps) StartCoroutine(b, steps);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Resume(r);
		}

		static void Resume(Routine r)
		{
			if (!r.steps.MoveNext()) routines.Remove(r);
			else r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
		}

		static void Step(Routine r)
		{
			if (r.steps.Current is AsyncOperation a && !a.isDone) return;
			if ((r.wait -= Time.deltaTime) <= 0.0001f) Resume(r);
		}

		/// <summary>Copies a prefab and its children into the scene; references into the prefab point into the copy.</summary>
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			var copy = Clone(original, null, copies);
			copy.name += "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (var c in copies.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && copies.TryGetValue(o, out var to)) f.SetValue(c, to);
			return copy;
		}

		static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> copies)
		{
			var c = new GameObject(g.name) { tag = g.tag };
			copies[g] = c;
			copies[g.transform] = c.transform;
			c.transform.parent = parent;
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localRotation = g.transform.localRotation;
			foreach (var k in g.components.Skip(1))
			{
				var n = (Component)k.Clone();
				n.gameObject = c;
				if (n is MonoBehaviour b) b.started = false;
				c.components.Add(n);
				copies[k] = n;
			}
			g.transform.children.ForEach(child => Clone(child.gameObject, c.transform, copies));
			return c;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform => RuntimePlatform.Android;
		/// <summary>Replaces the scene at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pending = index;
		public static void LoadLevel(string name) => LoadLevel(Engine.Index(name));
		/// <summary>Loads in the background: progress reaches 1 at the end of this frame, the scene is replaced at the end of the next.</summary>
		public static AsyncOperation LoadLevelAsync(string name) => Engine.loading = new AsyncOperation { level = Engine.Index(name) };
	}

	public class AsyncOperation
	{
		public float progress;
		internal int level;
		public bool isDone => progress >= 1;
	}

	public enum RuntimePlatform { Android }

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	/// <summary>The frame's presses, set by the host before each frame and cleared after it.</summary>
	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly List<KeyCode> keys = new List<KeyCode>();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}

	/// <summary>A press; position in screen pixels from the bottom-left.</summary>
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Stationary }

	public enum KeyCode { Escape }

	/// <summary>Kept in memory; a missing key reads as "".</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
		public static void DeleteAll() => values.Clear();
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int level) => Engine.Log("quality level " + level);
	}

	public static class Handheld
	{
		public static void Vibrate() => Engine.Log("vibrate");
	}

	public class HideInInspector : Attribute { }
}
