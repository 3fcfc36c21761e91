// Test helper: a fresh start of the game on the example's scene, driven through the host's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play {
	public Host host;
	public Scene scene;
	public game_controller game;
	public string save_dir;
	public StringWriter log = new StringWriter();
	static Dictionary<FieldInfo, object> first_values;

	/// <summary>Starts the game as a new process would: the static state is new; the save
	/// directory, if given, is kept from an earlier start.</summary>
	public Play(string save_dir = null, int seed = 1) {
		Engine.Reset();
		if (first_values == null)
			first_values = typeof(game_controller).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach (var first in first_values) first.Key.SetValue(null, first.Value);
		UnityEngine.Random.InitState(seed);
		Debug.output = log;
		Debug.errors = 0;
		this.save_dir = save_dir ?? Directory.CreateTempSubdirectory("game").FullName;
		host = new Host(this.save_dir);
		scene = host.scene;
		game = scene.controller;
	}

	public string run(params string[] commands) { return string.Concat(commands.Select(host.run)); }
	public void frames(int n) { host.frames(n); }
	public string screen() { return host.run("screen"); }
	public bool shows(string text) { return GUI.drawn.Any(d => d.text == text); }

	/// <summary>Taps the button drawn with an empty text under the label (a traffic mode, a location).</summary>
	public void choose(string label) {
		var l = GUI.drawn.First(d => d.text == label);
		float x = l.rect.x + l.rect.width / 2;
		var b = GUI.drawn.First(d => d.kind == "Button" && d.text == "" && d.rect.x <= x && x < d.rect.x + d.rect.width);
		host.run($"tap {b.rect.x + b.rect.width / 2} {b.rect.y + b.rect.height / 2}");
	}

	/// <summary>Play, a traffic mode and a location, then the fades until the run shows.</summary>
	public void start_run(string mode = "One Way", string location = "Highway") {
		frames(1);
		tap("Play");
		choose(mode);
		choose(location);
		until(() => ApplicationModel.level == 1 && game.loading_index == 0);
	}

	/// <summary>Runs frames until the condition holds (at most a few minutes of game time); the texts
	/// drawn meanwhile are gathered in seen.</summary>
	public void until(Func<bool> done) {
		for (int i = 0; i < 60 * 200 && !done(); i++) {
			frames(1);
			seen.UnionWith(GUI.drawn.Select(d => d.text));
		}
	}
	public HashSet<string> seen = new HashSet<string>();

	/// <summary>Runs one frame in which the player's car has moved dz ahead and the drivetrain reads
	/// kmh, as On_playing sees them.</summary>
	public void step(float kmh, float dz = 0) {
		Transform t = game.car.transform;
		t.position = t.position + new Vector3(0, 0, dz);
		game.car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		game.car.GetComponent<Drivetrain>().velo = kmh / 3.6f;
		frames(1);
	}

	public void place(GameObject go, float x, float z) { go.transform.position = new Vector3(x, 0.5f, z); }

	/// <summary>Holds a HUD button for a number of frames.</summary>
	public void hold(string button, int frames) {
		run("touch " + button, "frames " + frames, "release " + button);
	}

	/// <summary>Steers off the road and waits for the results.</summary>
	public void crash() {
		run("touch gas", "touch left");
		until(() => ApplicationModel.show_result);
		run("release left", "release gas", "frames 1");
	}

	/// <summary>Taps the button of the last frame that reads text.</summary>
	public void tap(string text) {
		var b = GUI.drawn.First(d => d.kind == "Button" && d.text == text);
		host.run($"tap {b.rect.x + b.rect.width / 2} {b.rect.y + b.rect.height / 2}");
	}
}
