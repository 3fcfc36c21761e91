// The host's part: "the scene" of the game, built in code as the engine would load it from the
// project, with blank placeholder art. Nothing of the game's own work is done here.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's scene in code and exposes what the host reads. load creates the save folder,
/// points PlayerPrefs at a file in it, and hands build to Engine.LoadScene with the leaderboard
/// file's path. build makes five cars with only the first active, then the camera object carrying
/// game_controller and its companion scripts, then road parts, start and finish objects registered
/// with Resources, triggers, HUD textures, circular menus and props. It wires each object into the
/// controller's fields and fills any still-unset textures and styles with blank white art. The host
/// reads camera, cars, buttons and the props afterwards.
/// </summary>
public class Scene {
	public GameObject camera;
	public game_controller controller;
	/// <summary>
	/// Index 0 is car1. build also hands this array to the controller as car_to_show_number, and
	/// traffic_car picks its models from that.
	/// </summary>
	public GameObject[] cars;
	/// <summary>The HUD buttons the host can touch: gas, brake, left, right, horn.</summary>
	public Dictionary<string, GUITexture> buttons = new Dictionary<string, GUITexture>();
	public GameObject train, desert_train, menu_sign;

	/// <summary>Loads the scene; PlayerPrefs and the leaderboard's store are kept in save_dir.</summary>
	public static Scene load(string save_dir) {
		Directory.CreateDirectory(save_dir);
		// Set before Engine.LoadScene runs build, so PlayerPrefs writes made during loading go to
		// this file.
		PlayerPrefs.path = Path.Combine(save_dir, "playerprefs.txt");
		var scene = new Scene();
		Engine.LoadScene(() => scene.build(Path.Combine(save_dir, "leaderboard.txt")));
		return scene;
	}

	/// <summary>Blank art: a white square.</summary>
	static Texture2D blank(string name) {
		var t = new Texture2D(8, 8) { name = name };
		// i walks the 64 pixels row by row: i = 10 gives column 2, row 1.
		for (int i = 0; i < 64; i++) t.SetPixel(i % 8, i / 8, Color.white);
		return t;
	}

	/// <summary>Sets each script's unset textures and styles to blank placeholders, as the project's
	/// assets would.</summary>
	static void placeholders(Component script) {
		// Only fields still null are filled, so values build assigned beforehand stay. A Texture[]
		// field is not a Texture, and a GUITexture is a component, so neither is filled here.
		foreach (FieldInfo f in script.GetType().GetFields())
			if (f.GetValue(script) == null) {
				if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(script, blank(f.Name));
				if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle());
				if (f.FieldType == typeof(GUISkin)) f.SetValue(script, new GUISkin());
			}
	}

	/// <summary>
	/// A renderer is added only when paint is given. Unpainted boxes are pure colliders or
	/// triggers, and view() skips them.
	/// </summary>
	static GameObject box(string name, Vector3 position, Vector3 size, bool trigger, Material paint = null) {
		var go = new GameObject(name);
		go.transform.position = position;
		var c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		if (paint != null) go.AddComponent<MeshRenderer>().sharedMaterial = paint;
		return go;
	}

	/// <summary>
	/// Position and scale are local to parent; build's HUD comment gives their units.
	/// </summary>
	static GUITexture hud(string name, Transform parent, Vector3 position, Vector3 scale) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		return go.AddComponent<GUITexture>();
	}

	static CircularMenu menu(string name, Transform parent, game_controller receiver, Vector2 center, float radius, params string[] items) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		var m = go.AddComponent<CircularMenu>();
		m.receiver = receiver;
		m.center = center;
		m.radius = radius;
		m.items = items;
		return m;
	}

	/// <summary>A road part: 500 long, the road from x = -13 to 9, its top at y = 0.</summary>
	static GameObject road(string name, float z, Material paint) {
		return box(name, new Vector3(-2, -0.5f, z), new Vector3(22, 1, 500), false, paint);
	}

	GameObject car(int number, int max_speed, int steering, int price, float power, float grip, Vector3 parking, AudioClip engine) {
		var go = new GameObject("car" + number);
		go.transform.position = parking;
		// The same material goes to spec.car_mat and to the body's renderer. traffic_car matches
		// renderers by sharedMaterial == car_mat when it repaints copies.
		var paint = new Material(Shader.Find("Standard")) { name = "car" + number + "_paint", color = Color.red };
		var spec = go.AddComponent<spcification>();
		spec.car_number = number;
		spec.max_speed = max_speed;
		spec.steering = steering;
		spec.price = price;
		// Only car1 starts bought. Car 4 also costs 0 but is unlocked by the rewarded video in
		// appodeal_show.
		spec.isBought = number == 1;
		spec.car_mat = paint;
		spec.engineThrottle = engine;
		spec.no_engineThrottle = engine;
		go.AddComponent<Rigidbody>();
		go.AddComponent<CarDynamics>();
		go.AddComponent<Drivetrain>().maxPower = power;
		go.AddComponent<Axles>().frontAxle.forwardGripFactor = grip;
		// Both player controllers start disabled. CarDynamics.SetController enables at most one of
		// them.
		go.AddComponent<MobileCarController>().enabled = false;
		var mouse = go.AddComponent<MouseCarController>();
		mouse.enabled = false;
		mouse.z_size = 4.4f;
		go.AddComponent<SoundController>();
		go.AddComponent<controllerBotCar>();
		var collider = new GameObject("Collider");
		collider.transform.parent = go.transform;
		collider.transform.localPosition = new Vector3(0, 0.25f, 0);
		collider.AddComponent<MeshCollider>().size = new Vector3(2, 1.2f, 4.4f);
		var body = new GameObject("body");
		body.transform.parent = go.transform;
		body.transform.localPosition = Vector3.zero;
		var mesh = new GameObject("Combined mesh");
		mesh.transform.parent = body.transform;
		mesh.transform.localPosition = Vector3.zero;
		mesh.AddComponent<MeshRenderer>().sharedMaterial = paint;
		var driver = new GameObject("driver view") { tag = "Fixed_Camera_Driver_View" };
		driver.transform.parent = go.transform;
		return go;
	}

	void build(string leaderboard) {
		Material road_mat = new Material(Shader.Find("Standard")) { name = "road" };
		Material desert_mat = new Material(Shader.Find("Standard")) { name = "desert_road" };
		Material props = new Material(Shader.Find("Standard")) { name = "props" };
		var engine = new AudioClip("engine", 2);
		// The cars are parked at z = -200, car1 at x = 0 and the rest at x = 60 to 90.
		cars = new[] {
			car(1, 180, 60, 0, 350, 1.0f, new Vector3(0, 0.5f, -200), engine),
			car(2, 200, 70, 500, 450, 1.1f, new Vector3(60, 0.5f, -200), engine),
			car(3, 230, 80, 1500, 550, 1.2f, new Vector3(70, 0.5f, -200), engine),
			car(4, 190, 65, 0, 400, 1.1f, new Vector3(80, 0.5f, -200), engine),
			car(5, 250, 90, 3000, 600, 1.3f, new Vector3(90, 0.5f, -200), engine),
		};
		// Cars 2 to 5 stay inactive. traffic_car activates each copy it instantiates.
		for (int i = 1; i < cars.Length; i++) cars[i].SetActive(false);

		camera = new GameObject("Main Camera");
		// This far clip of 200 is the distance view() uses to decide what is listed.
		camera.AddComponent<Camera>().farClipPlane = 200;
		camera.AddComponent<FlareLayer>();
		controller = camera.AddComponent<game_controller>();
		var settings = camera.AddComponent<show_settings>();
		camera.AddComponent<traffic_car>();
		camera.AddComponent<CarCameras>().target = cars[0].transform;
		camera.AddComponent<dreamloLeaderBoard>().store_path = leaderboard;
		camera.AddComponent<appodeal_show>();

		var c = controller;
		c.car_to_show_number = cars;
		c.horn_sound_clip = new AudioClip("horn", 1);
		c.overtake_sound_clip = new AudioClip("overtake", 0.6f);
		// The menu's road: city parts (part1, part2) then highway parts (part3..part7), 500 apart from
		// z = -500; the desert parts (part8..part10) wait for a desert run.
		c.allParts = new GameObject[7];
		// Each part is centred at z = -500 + 500i: part1 at -500, spanning -750 to -250, and part7
		// at 2500.
		for (int i = 0; i < 7; i++) c.allParts[i] = road("part" + (i + 1), -500 + 500 * i, road_mat);
		c.parts2 = new[] { c.allParts[0], c.allParts[1] };
		c.parts1 = new[] { c.allParts[2], c.allParts[3], c.allParts[4], c.allParts[5], c.allParts[6] };
		c.parts3 = new GameObject[3];
		// The desert parts part8..part10 reuse the z centres of part1..part3.
		for (int i = 0; i < 3; i++) c.parts3[i] = road("part" + (i + 8), -500 + 500 * i, desert_mat);
		// These ten registered copies all sit at z = 0 and are separate objects from allParts and
		// parts3.
		for (int i = 1; i <= 10; i++)
			Resources.Register("part" + i, road("part" + i, 0, i > 7 ? desert_mat : road_mat));
		// The race's start and finish, laid out round the point that Set_racing_Car puts them at.
		var course = new Vector3(37.13f, 31.262f, 0);
		var start = new GameObject("start");
		box("start line", course, new Vector3(22, 0.1f, 4), false, props).transform.parent = start.transform;
		Resources.Register("start", start);
		var finish = new GameObject("finish");
		// This trigger carries finish_line, which ends the run when the player's car enters it.
		var line = box("finish", course, new Vector3(40, 10, 2), true, props);
		line.transform.parent = finish.transform;
		line.AddComponent<finish_line>();
		Resources.Register("finish", finish);
		var skid = new GameObject("Skidmarks").AddComponent<Skidmarks>();
		Resources.Register("Skidmarks", skid.gameObject);
		c.skidmarks = skid;

		c.triger = box("triger", new Vector3(-2, 1, 0), new Vector3(30, 10, 2), true);
		c.triger.AddComponent<part_triger>();
		// Both destroyers are named "destroyer", the name controllerBotCar compares against.
		// traffic_car spawns no further than destroyer2's z - 5.
		c.destroyer = box("destroyer", Vector3.zero, new Vector3(40, 10, 2), true);
		c.destroyer2 = box("destroyer", Vector3.zero, new Vector3(40, 10, 2), true);
		c.light_car = new GameObject("light_car");
		c.light_car.AddComponent<Light>().enabled = false;
		c.horn_parent = new GameObject("horn_parent");
		c.sun = new GameObject("sun");
		c.sun.AddComponent<Light>();
		c.text_3d = new GameObject("text_3d");
		// Placed at z = -1000, beyond the camera's 200 reach from the parked cars, so view()
		// leaves it out.
		c.text_3d.transform.position = new Vector3(0, 0, -1000);
		c.text_3d.AddComponent<TextMesh>().text = "+20";
		c.text_3d.AddComponent<MeshRenderer>().sharedMaterial = props;
		c.toFollow = new GameObject("toFollow");

		// The HUD, in screen fractions from the bottom left. The brake and the right button sit under
		// "pedals", whose offset turns the local x that On_playing sets into a screen fraction.
		c.GUIS = new GameObject("GUIS");
		Transform gui = c.GUIS.transform;
		var pedals = new GameObject("pedals");
		pedals.transform.parent = gui;
		// A child's local x plus this 5.3 gives its screen fraction: the brake at -4.8 lands at
		// 0.5 and the right button at -5.21 at 0.09.
		pedals.transform.localPosition = new Vector3(5.3f, 0, 0);
		c.gas = hud("gas", gui, new Vector3(0.88f, 0.05f, 0), new Vector3(0.1f, 0.3f, 1));
		c.brake = hud("brake", pedals.transform, new Vector3(-4.8f, 0.05f, 0), new Vector3(0.08f, 0.18f, 1));
		c.left = hud("left", gui, new Vector3(0.01f, 0.05f, 0), new Vector3(0.07f, 0.2f, 1));
		c.right = hud("right", pedals.transform, new Vector3(-5.21f, 0.05f, 0), new Vector3(0.07f, 0.2f, 1));
		c.horn_texture = hud("horn", gui, new Vector3(0.75f, 0.05f, 0), new Vector3(0.08f, 0.15f, 1));
		c.slow_down = hud("slow_down", gui, new Vector3(0.62f, 0.05f, 0), new Vector3(0.08f, 0.15f, 1));
		c.throtle_button = c.gas.gameObject;
		c.left_gui = c.left.gameObject;
		c.right_gui = c.right.gameObject;
		// Keys are object names: gas, brake, left, right and horn. slow_down is not touchable.
		// Program's frames presses each held button at its screen rect's centre.
		foreach (var t in new[] { c.gas, c.brake, c.left, c.right, c.horn_texture }) buttons[t.name] = t;
		// With radius 0 the single item sits on the centre. shown is set at once, so the pause
		// button draws from the first frame.
		c.pause_button = menu("pause_button", gui, c, new Vector2(683, 40), 0, "pause").gameObject;
		c.pause_button.GetComponent<CircularMenu>().shown = true;
		// With two items the angles are π and 0: "previous" is centred at x = 683 - 420 = 263 and
		// "next" at 1103. Each button is 100 wide, drawn from its centre minus 50.
		c.next_prev = menu("next_prev", null, c, new Vector2(683, 400), 420, "previous", "next").gameObject;
		c.menu_button = menu("menu_button", null, c, new Vector2(683, 365), 0).gameObject;
		c.result_button = menu("result_button", null, c, new Vector2(683, 365), 0).gameObject;
		c.fading = new GameObject("fading").AddComponent<GUITexture>();
		// The zero scale leaves only pixelInset, which covers the whole screen. The texture starts
		// clear and disabled.
		c.fading.transform.localScale = Vector3.zero;
		c.fading.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		c.fading.color = Color.clear;
		c.fading.enabled = false;
		c.textures_diff_color = new Texture[7];
		// The order matches traffic_car's colors array: brown, white, black, red, blue, green,
		// yellow.
		string[] paints = { "brown", "white", "black", "red", "blue", "green", "yellow" };
		for (int i = 0; i < 7; i++) c.textures_diff_color[i] = blank(paints[i]);
		// Called after every explicit assignment, so only leftovers get blank art.
		placeholders(c);

		settings.road_mat = road_mat;
		settings.road_mat_desert = desert_mat;
		settings.width = 100;
		settings.height = 140;
		settings.car_2d = blank("car_2d");
		placeholders(settings);

		// Props: a train of each kind running beside the road between its markers, and a sign shown
		// only in the menu.
		train = box("train", new Vector3(-25, 2, 300), new Vector3(3, 60, 4), false, props);
		// Turning 90° about x lays the 60-unit height along the road.
		train.transform.eulerAngles = new Vector3(90, 0, 0);
		train.AddComponent<Rigidbody>().isKinematic = true;
		var move = train.AddComponent<moveTrain>();
		// The train runs from the start marker at z = 400 toward the end trigger at z = -400.
		move.init_place = box("train start", new Vector3(-25, 2, 400), new Vector3(1, 1, 1), false);
		move.end = box("train end", new Vector3(-25, 2, -400), new Vector3(10, 10, 2), true);
		desert_train = box("desert train", new Vector3(25, 2, 300), new Vector3(3, 60, 4), false, props);
		desert_train.transform.eulerAngles = new Vector3(90, 0, 0);
		desert_train.AddComponent<Rigidbody>().isKinematic = true;
		var move2 = desert_train.AddComponent<move_train_desert_part>();
		move2.init_place = box("desert train start", new Vector3(25, 2, 400), new Vector3(1, 1, 1), false);
		move2.end = box("desert train end", new Vector3(25, 2, -400), new Vector3(10, 10, 2), true);
		menu_sign = box("menu sign", new Vector3(12, 3, -170), new Vector3(4, 4, 0.5f), false, props);
		menu_sign.AddComponent<setfalse>();
	}
}
