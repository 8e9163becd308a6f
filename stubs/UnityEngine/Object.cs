// Stand-in for the engine: objects, components and scripts, as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only the bool test sees destruction here. Unity also overloads == so that a destroyed
		/// object equals null, which this stub does not.
		/// </summary>
		public static implicit operator bool(Object obj) {
			return obj != null && !obj.destroyed;
		}

		public static void Destroy(Object obj, float t = 0) {
			Engine.destroys.Add((obj, Engine.Due(t)));
		}

		public static T FindObjectOfType<T>() where T : Component {
			return Engine.Active<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only Awake can follow here; Unity also calls OnEnable and OnDisable on the object's
		/// scripts, which this stub never does.
		/// </summary>
		public void SetActive(bool value) {
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy) {
				Engine.Awaken();
			}
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			Engine.components.Add(component);
			Engine.Awaken();
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(obj => obj.tag == tag && obj.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>() {
			for (var t = transform; t != null; t = t.parent) {
				var component = t.GetComponent<T>();
				if (component != null) return component;
			}
			return default;
		}

		public T GetComponentInChildren<T>() {
			if (!gameObject.activeInHierarchy) return default;
			var component = GetComponent<T>();
			foreach (var child in transform.children) {
				if (component != null) break;
				component = child.GetComponentInChildren<T>();
			}
			return component;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Engine.jobs.Add(new Engine.Job { owner = this, due = Engine.Due(time), method = methodName });
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.Step(new Engine.Job { owner = this, routine = routine });
		}

		public void StopCoroutine(IEnumerator routine) {
			Engine.jobs.RemoveAll(job => job.routine == routine);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
