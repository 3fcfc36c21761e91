// The start: loads the scene and runs it at 60 frames a second of game time, taking one command a
// line from standard input (see README.md). The log goes to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Host {
	public Scene scene;
	HashSet<string> held = new HashSet<string>();

	public Host(string save_dir) { scene = Scene.load(save_dir); }

	static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Carries out one command and returns what it prints.</summary>
	public string run(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
			case "frames": frames(int.Parse(rest)); return "";
			case "tap":
				string[] xy = rest.Split(' ');
				GUI.tap = new Vector2(number(xy[0]), number(xy[1]));
				frames(2);
				return "";
			case "touch":
				if (!scene.buttons.ContainsKey(rest)) return "no button " + rest + "\n";
				held.Add(rest);
				return "";
			case "release": held.Remove(rest); return "";
			case "tilt": Input.acceleration = new Vector3(number(rest), 0, 0); return "";
			case "type": GUI.typed = rest; return "";
			case "screen": return screen();
			case "view": return view();
			default: return "unknown command: " + line + "\n";
		}
	}

	public void frames(int count) {
		for (int i = 0; i < count; i++) {
			Input.touches = held.Select(name => {
				Rect r = scene.buttons[name].GetScreenRect();
				return new Touch { position = new Vector2(r.x + r.width / 2, r.y + r.height / 2) };
			}).ToArray();
			Engine.Frame();
		}
	}

	/// <summary>What the last frame drew: each GUI item, then the shown GUITextures, in GUI pixels
	/// from the top left.</summary>
	string screen() {
		var s = new StringBuilder();
		foreach (var item in GUI.drawn) s.AppendLine($"{item.kind} {item.rect} \"{item.text?.Replace("\n", "\\n")}\"");
		foreach (GameObject go in Engine.objects)
			if (go.activeInHierarchy && go.GetComponent<GUITexture>() is GUITexture t && t.enabled && t.color.a > 0) {
				Rect r = t.GetScreenRect();
				s.AppendLine($"GUITexture {new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height)} \"{go.name}\" alpha {t.color.a:F2}");
			}
		return s.ToString();
	}

	/// <summary>The renderer's and the speaker's part: what is within the camera's view distance,
	/// with its position and heading (yaw 0 drives toward +z), and the sounds playing.</summary>
	string view() {
		var s = new StringBuilder();
		Vector3 eye = scene.camera.transform.position;
		float far = scene.camera.GetComponent<Camera>().farClipPlane;
		s.AppendLine($"camera {eye} view distance {far:0}");
		foreach (GameObject go in Engine.objects) {
			if (!go.activeInHierarchy) continue;
			Renderer r = go.GetComponent<Renderer>();
			Light l = go.GetComponent<Light>();
			TextMesh t = go.GetComponent<TextMesh>();
			string what = r != null && r.enabled ? r.sharedMaterial?.color.ToString() ?? "" : l != null && l.enabled ? "light" : null;
			if (what == null) continue;
			if (t != null) what = "text \"" + t.text + "\"";
			Collider c = go.GetComponent<Collider>();
			if ((c != null ? c.bounds.Distance(eye) : Vector3.Distance(go.transform.position, eye)) > far) continue;
			Transform root = go.transform.root;
			s.AppendLine($"{(root == go.transform ? "" : root.name + "/")}{go.name} {go.transform.position} yaw {Mathf.RoundToInt(go.transform.eulerAngles.y) % 360} {what}");
		}
		if (!AudioListener.pause)
			foreach (GameObject go in Engine.objects)
				if (go.GetComponent<AudioSource>() is AudioSource a && go.activeInHierarchy && a.enabled && a.isPlaying && a.volume > 0)
					s.AppendLine($"sound {a.clip.name} volume {a.volume:F2}");
		return s.ToString();
	}
}

public static class Program {
	public static void Main(string[] args) {
		var host = new Host(args.Length > 0 ? args[0] : "save");
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line == "quit") break;
			if (line == "" || line.StartsWith("#")) continue;
			Console.Write(host.run(line));
		}
	}
}
