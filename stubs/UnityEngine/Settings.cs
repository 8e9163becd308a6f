// Stand-in for the engine: time, saved player prefs, input, application, sound, camera and animator, plainly.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;

		/// <summary>
		/// Every frame here lasts a fixed 0.02 seconds times timeScale, where Unity measures each
		/// real frame.
		/// </summary>
		public static float deltaTime {
			get { return Engine.frame * timeScale; }
		}
	}

	public static class PlayerPrefs {
		// The file that keeps them between runs; none keeps them in memory only.
		public static string file;
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					foreach (var line in file != null && File.Exists(file) ? File.ReadAllLines(file) : new string[0]) {
						var parts = line.Split('\t');
						values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
					}
				}
				return values;
			}
		}

		public static int GetInt(string key) {
			return Values.TryGetValue(key, out var value) && value is int number ? number : 0;
		}

		public static void SetInt(string key, int value) {
			Set(key, value);
		}

		public static string GetString(string key) {
			return Values.TryGetValue(key, out var value) && value is string text ? text : "";
		}

		public static void SetString(string key, string value) {
			Set(key, value);
		}

		public static void DeleteAll() {
			Values.Clear();
			Save();
		}

		static void Set(string key, object value) {
			Values[key] = value;
			Save();
		}

		static void Save() {
			if (file != null) {
				File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + (pair.Value is int ? "int" : "string") + "\t" + pair.Value));
			}
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class QualitySettings {
		public static void SetQualityLevel(int index) {
			Debug.Log("quality: " + index);
		}
	}

	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	public static class Input {
		public static bool GetKey(KeyCode key) {
			return Engine.key == key;
		}
	}

	public enum RuntimePlatform {
		Android = 11
	}

	public static class Application {
		/// <summary>
		/// This is fixed to Android, where Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		public static void Quit() {
			Debug.Log("quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) {
			Debug.Log("open url: " + url);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.output.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public bool playOnAwake = true;

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Debug.Log("sound: " + clip.name);
		}
	}

	public class Camera : Behaviour {
		// The active camera tagged "MainCamera".
		public static Camera main {
			get { return Engine.Active<Camera>().FirstOrDefault(camera => camera.tag == "MainCamera"); }
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}
	}
}
