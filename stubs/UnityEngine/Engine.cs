// Stand-in for the engine: the player loop that loads the scenes, runs the frames and calls the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float frame = 0.02f;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene;
		public static bool quit;
		public static KeyCode key;
		public static TextWriter output = Console.Out;
		internal static string nextScene;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
		internal static readonly List<Job> jobs = new List<Job>();
		static double time;
		static bool building;
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// An Invoke, or a coroutine waiting to go on.
		internal class Job {
			public MonoBehaviour owner;
			public double due;
			public string method;
			public IEnumerator routine;
		}

		// Empties the scene, builds the named one, then wakes what is active.
		public static void Load(string name) {
			nextScene = null;
			if (!scenes.TryGetValue(name, out var build)) {
				Debug.Log("error: no scene " + name);
				return;
			}
			foreach (var obj in objects.Concat<Object>(components)) {
				obj.destroyed = true;
			}
			objects.Clear();
			components.Clear();
			destroys.Clear();
			jobs.Clear();
			touching.Clear();
			scene = name;
			Debug.Log("scene: " + name);
			building = true;
			build();
			building = false;
			Awaken();
		}

		// The player's input, if any, is handled after Start, as the engine's event system does.
		public static void Frame(Action input = null) {
			time += Time.deltaTime;
			foreach (var script in Scripts(false)) {
				script.started = true;
				Call(script, "Start");
			}
			if (input != null) Try(input);
			Triggers();
			foreach (var script in Scripts(true)) {
				Call(script, "Update");
			}
			foreach (var job in jobs.Where(job => job.due <= time).ToList()) {
				if (!jobs.Remove(job) || !job.owner) continue;
				if (job.routine != null) {
					Step(job);
				} else {
					Call(job.owner, job.method);
				}
			}
			foreach (var script in Scripts(true)) {
				Call(script, "LateUpdate");
			}
			foreach (var destroy in destroys.Where(destroy => destroy.at <= time).ToList()) {
				destroys.Remove(destroy);
				Remove(destroy.target);
			}
			if (nextScene != null) {
				Load(nextScene);
			}
		}

		// The scripts that are awake, active and enabled, and have started or not, each checked again as its turn comes.
		static IEnumerable<MonoBehaviour> Scripts(bool started) {
			foreach (var script in components.OfType<MonoBehaviour>().ToList()) {
				if (script && script.awoken && script.started == started && script.enabled && script.gameObject.activeInHierarchy) {
					yield return script;
				}
			}
		}

		internal static IEnumerable<T> Active<T>() where T : Component {
			return components.OfType<T>().Where(component => component.gameObject.activeInHierarchy);
		}

		internal static double Due(float seconds) {
			return time + seconds - 1e-4;
		}

		internal static void Awaken() {
			if (building) return;
			foreach (var script in components.OfType<MonoBehaviour>().ToList()) {
				if (!script.awoken && script.gameObject.activeInHierarchy) {
					script.awoken = true;
					Call(script, "Awake");
				}
			}
		}

		// Runs a coroutine to its next yield and schedules the rest.
		internal static void Step(Job job) {
			jobs.Remove(job);
			bool more = false;
			Try(() => more = job.routine.MoveNext());
			if (!more) return;
			var wait = job.routine.Current as WaitForSeconds;
			job.due = wait == null ? time + 1e-9 : Due(wait.seconds);
			jobs.Add(job);
		}

		// A pair of boxes that newly overlap, one of them a trigger, tells the scripts of both.
		static void Triggers() {
			var boxes = Active<BoxCollider>().ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					if (boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
				}
			}
			foreach (var (a, b) in now.Except(touching).Where(pair => pair.Item1.isTrigger || pair.Item2.isTrigger).ToList()) {
				foreach (var script in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(script, "OnTriggerEnter", b);
				foreach (var script in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(script, "OnTriggerEnter", a);
			}
			touching = now;
		}

		static void Remove(Object target) {
			if (target is GameObject obj) {
				foreach (var child in obj.transform.children.ToList()) {
					Remove(child.gameObject);
				}
				obj.transform.parent?.children.Remove(obj.transform);
				objects.Remove(obj);
				obj.components.ForEach(component => component.destroyed = true);
				components.RemoveAll(obj.components.Contains);
			} else if (target is Component component) {
				component.gameObject.components.Remove(component);
				components.Remove(component);
			}
			target.destroyed = true;
		}

		// Calls a script's method by name, private ones too, as the engine does.
		static void Call(Object target, string name, params object[] args) {
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out var method)) {
				methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (method != null) Try(() => method.Invoke(target, args));
		}

		// An exception from a script is logged and the game goes on.
		internal static void Try(Action action) {
			try {
				action();
			} catch (Exception e) {
				var error = e is TargetInvocationException ? e.InnerException : e;
				Debug.Log("error: " + error.GetType().Name + ": " + error.Message);
			}
		}
	}
}
