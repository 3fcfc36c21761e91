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

	public string Run(params string[] commands) { return string.Concat(commands.Select(host.Run)); }
	public void Frames(int n) { host.frames(n); }
	public string Screen() { return host.Run("screen"); }
	public bool Shows(string text) { return GUI.drawn.Any(d => d.text == text); }

	/// <summary>Taps the button of the last frame that reads text.</summary>
	public void Tap(string text) {
		var b = GUI.drawn.First(d => d.kind == "Button" && d.text == text);
		host.Run($"tap {b.rect.x + b.rect.width / 2} {b.rect.y + b.rect.height / 2}");
	}
}
