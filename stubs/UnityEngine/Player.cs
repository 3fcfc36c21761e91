// Engine stand-in (Unity): time, log, application and quality settings, PlayerPrefs kept in a file,
// Resources holding the prefabs the scene registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		/// <summary>The host runs 60 frames a second of game time.</summary>
		public const float frame = 1f / 60;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		internal static void begin_frame() {
			deltaTime = frame * timeScale;
			time += deltaTime;
		}
		internal static void reset() { timeScale = 1; time = 0; deltaTime = 0; }
	}

	public static class Debug {
		/// <summary>Where the log goes; the host sets it.</summary>
		public static TextWriter output = Console.Error;
		public static int errors;
		public static void Log(object message) { output.WriteLine("log: " + message); }
		public static void LogException(Exception e) {
			errors++;
			output.WriteLine("error: " + e);
		}
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		public static int targetFrameRate;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	}

	public static class QualitySettings {
		static int level;
		public static int vSyncCount;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	/// <summary>Kept in a file, one "key=value" a line, whose path the host sets.</summary>
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, string> values;
		/// <summary>Setting it reads the file anew.</summary>
		public static string path { get { return file; } set { file = value; values = null; } }
		static Dictionary<string, string> all() {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (path != null && File.Exists(path))
					foreach (string line in File.ReadAllLines(path)) {
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
			}
			return values;
		}
		static void set(string key, string value) {
			all()[key] = value.Replace("\n", " ");
			if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
		public static int GetInt(string key) { return all().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
		public static void SetInt(string key, int value) { set(key, value.ToString()); }
		public static string GetString(string key) { return all().TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { set(key, value); }
	}

	public static class Resources {
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		/// <summary>Makes a hierarchy a prefab that Load returns under that name; it leaves the scene.</summary>
		public static void Register(string name, GameObject prefab) {
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>()) {
				t.gameObject.prefab = true;
				Engine.objects.Remove(t.gameObject);
			}
			prefabs[name] = prefab;
		}
		public static Object Load(string name) { return prefabs.TryGetValue(name, out GameObject p) ? p : null; }
		public static void UnloadUnusedAssets() { }
	}
}
