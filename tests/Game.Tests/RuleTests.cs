// The rules, branches and error paths that the jobs rest on, related cases grouped.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each case starts a new Play; cases that loop over options build one Play for each option.
/// </summary>
public class RuleTests {
	[Fact]
	public void Score_weighs_the_distance_by_speed_band_and_a_speed_in_no_band_carries_its_distance() {
		var play = new Play();
		play.start_run();
		// Each step moves the car 10 m at the given speed. The gains per 10 m are 1 at 80, 3 at
		// 120, 5 at 170 and 8 at 210 km/h. At 55 km/h nothing is scored but +60% stays and the 10
		// m is carried: the next step at 120 gains 6, twice its usual 3. At 40 km/h no band text
		// shows and nothing is carried, so the next 120 step gains 3 again.
		var bands = new (float kmh, float gain, string bonus)[] { (80, 1, null), (120, 3, "+20%"), (170, 5, "+40%"), (210, 8, "+60%"), (55, 0, "+60%"), (120, 6, "+20%"), (40, 0, null), (120, 3, "+20%") };
		foreach (var band in bands) {
			float before = play.game.score;
			play.step(band.kmh, 10);
			// The gain is compared to 2 decimal places.
			Assert.Equal(band.gain, play.game.score - before, 2);
			// When no bonus is expected, none of the three band texts may show; otherwise the
			// expected text must show.
			Assert.Equal(band.bonus != null, play.shows(band.bonus ?? "+20%") || play.shows("+40%") || play.shows("+60%"));
			if (band.bonus != null) Assert.True(play.shows(band.bonus));
		}
	}

	[Fact]
	public void The_opposite_line_pays_its_stretch_and_banks_it_on_leaving_on_either_traffic_side() {
		// For side 0 the own lane is at x 0 and the opposite at -3.64. For side 1 they are -3.64
		// and 0.19.
		foreach (var (side, own, opposite) in new[] { (0, 0f, -3.64f), (1, -3.64f, 0.19f) }) {
			var play = new Play();
			PlayerPrefs.SetInt("Left_traffic", side);
			play.start_run("Two Way");
			play.place(play.game.car, own, play.game.car.transform.position.z);
			// The 500 m jump happens in the car's own lane before any stretch is counted.
			play.step(80, 500);
			for (int stretch = 1; stretch <= 2; stretch++) {
				play.place(play.game.car, opposite, play.game.car.transform.position.z);
				// The first step only enters the opposite line; the 101 m step is what pays. 101 m
				// comes to 30.3, which the HUD shows truncated as $30. Each return to the own lane
				// banks it, so the total is 30.3 per stretch.
				play.step(80);
				play.step(80, 101);
				Assert.True(play.game.is_in_opposite && play.shows("Opposite \n Line:") && play.shows("$30"));
				play.place(play.game.car, own, play.game.car.transform.position.z);
				play.step(80);
				Assert.False(play.game.is_in_opposite);
				Assert.Equal(30.3 * stretch, play.game.distance_opposite_line_overall, 0.1);
			}
			// Both stretches together exceed 60, and the results show the total truncated after
			// "$".
			play.crash();
			Assert.True(play.game.distance_opposite_line_overall > 60);
			Assert.True(play.shows("$" + (int)play.game.distance_opposite_line_overall));
		}
	}

	[Fact]
	public void A_close_overtake_scores_once_a_pass_on_each_side_and_only_above_100_kmh() {
		var play = new Play();
		play.start_run();
		var beside = new GameObject("beside");
		// The collider is 2 wide, 1.2 high and 4.4 long, set level with the car 2.5 to its side.
		beside.AddComponent<BoxCollider>().size = new Vector3(2, 1.2f, 4.4f);
		float z = play.game.car.transform.position.z;
		play.place(beside, 2.5f, z);
		// At 90 km/h a car alongside scores nothing.
		play.step(90);
		Assert.Equal(0, play.game.close_overtake);
		play.step(120);
		// Two steps at 120 km/h beside the same car still score 20 only once.
		play.step(120);
		Assert.Equal(20, play.game.close_overtake);
		Assert.True(play.game.text_3d.activeSelf);
		// Moving the car away to x 20 and back starts a new pass worth another 20. A car on the
		// other side is a new pass at once, which brings the total to 60.
		play.place(beside, 20, z);
		play.step(120);
		play.place(beside, 2.5f, z);
		play.step(120);
		Assert.Equal(40, play.game.close_overtake);
		play.place(beside, -2.5f, z);
		play.step(120);
		Assert.Equal(60, play.game.close_overtake);
	}

	[Fact]
	public void The_results_bank_money_and_best_once_a_run_and_best_only_grows() {
		var play = new Play();
		play.start_run();
		play.hold("gas", 600);
		play.crash();
		int first = (int)play.game.score;
		// 200 frames later the results must not have banked the run a second time.
		play.frames(200);
		Assert.Equal((first, first), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("best")));
		Assert.Contains("Appodeal: show interstitial", play.log.ToString());
		Assert.Equal(0, Debug.errors);
		play.tap("Replay");
		play.frames(200);
		// The second run has no held gas, so its score is lower. Money adds it, while best keeps
		// the first score.
		play.crash();
		int second = (int)play.game.score;
		Assert.True(second < first);
		Assert.Equal((first + second, first), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("best")));
	}

	[Fact]
	public void Too_little_money_buys_nothing_and_no_cancels_a_buy() {
		var play = new Play();
		// 499 is one short of the 500$ price.
		PlayerPrefs.SetInt("money", 499);
		play.frames(1);
		play.tap("next");
		play.tap("BUY");
		Assert.True(play.shows("Insuffiecent Money"));
		play.tap("OK");
		Assert.True(play.shows("BUY"));
		PlayerPrefs.SetInt("money", 500);
		play.tap("BUY");
		// NO leaves money at 500 and the car's flag car2 at 0.
		play.tap("NO");
		Assert.True(play.shows("BUY") && !play.shows("Play"));
		Assert.Equal((500, 0), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("car2")));
	}

	[Fact]
	public void Settings_apply_only_on_ok_and_the_traffic_side_stays_during_a_run() {
		var play = new Play();
		play.frames(1);
		play.tap("SETTINGS");
		play.tap("Acceleration: MANUAL");
		play.tap("Steering:  TOUCH");
		// Taps before OK change neither the models nor the saved Acceleration.
		Assert.Equal((0, 0, 0), (ApplicationModel.auto_acc, ApplicationModel.steering_mode, PlayerPrefs.GetInt("Acceleration")));
		play.tap("Acceleration: AUTO");
		play.tap("Steering: WHEEL");
		play.tap("Steering: TILT");
		play.tap("OK");
		play.start_run();
		play.tap("pause");
		play.tap("Settings");
		// During a run the traffic-side button keeps its label when tapped. After OK,
		// is_left_handed is still 0 and the pause menu stays open.
		play.tap("Right-Hand Traffic");
		Assert.True(play.shows("Right-Hand Traffic"));
		play.tap("OK");
		Assert.Equal(0, ApplicationModel.is_left_handed);
		Assert.True(ApplicationModel.show_pause_menu && play.shows("RESUME"));
	}

	[Fact]
	public void Auto_acceleration_drives_without_a_touch_tilt_and_the_drawn_wheel_steer_alike_and_the_horn_sounds_and_lights() {
		var play = new Play();
		// Preferences set before the first frame pick auto acceleration and tilt steering for this
		// run.
		PlayerPrefs.SetInt("Acceleration", 1);
		PlayerPrefs.SetInt("Steering", 2);
		play.start_run();
		// Five seconds with no touch must pass 80 km/h, and the throttle button stays hidden.
		play.frames(300);
		Assert.True(play.game.absVelo > 80);
		Assert.False(play.game.throtle_button.activeSelf);
		float speed = play.game.absVelo;
		play.hold("brake", 30);
		Assert.True(play.game.absVelo < speed - 20);
		// Half a second of 0.5 tilt must carry the car more than 1 to the right.
		play.run("tilt 0.5", "frames 30", "tilt 0", "frames 30");
		Assert.True(play.game.car.transform.position.x > 1);
		// steering_mode is set straight on the model, and the drawn wheel shows from the next
		// frame.
		ApplicationModel.steering_mode = 1;
		play.frames(1);
		Assert.True(play.shows("steeringWheelTexture"));
		play.run("touch left", "frames 1", "release left");
		float left = play.game.car.GetComponent<CarDynamics>().steer;
		// One frame each way must give steering of equal size and opposite sign, more than 0.3 to
		// the left.
		play.run("touch right", "frames 1", "release right");
		Assert.True(left < -0.3f);
		Assert.Equal(-left, play.game.car.GetComponent<CarDynamics>().steer, 3);
		play.run("touch horn", "frames 2");
		// The horn sounds in the view and turns on the car's light only while it is held.
		Assert.Contains("sound horn", play.run("view"));
		Assert.True(play.game.light_car.GetComponent<Light>().enabled);
		play.run("release horn", "frames 2");
		Assert.DoesNotContain("sound horn", play.run("view"));
		Assert.False(play.game.light_car.GetComponent<Light>().enabled);
		play.tap("pause");
		Assert.False(play.shows("steeringWheelTexture"));
	}

	[Fact]
	public void A_car_standing_off_the_road_for_3_seconds_is_put_back_in_its_lane() {
		foreach (var (side, lane) in new[] { (0, 0f), (1, -3.6f) }) {
			var play = new Play();
			PlayerPrefs.SetInt("Left_traffic", side);
			play.start_run();
			// At 60 frames a second, 3 seconds is 180 frames. At 170 frames the car is still at x
			// 7. At 190 it must be in its lane: 0 for side 0 and -3.6 for side 1.
			play.place(play.game.car, 7, -150);
			play.frames(170);
			Assert.Equal(7, play.game.car.transform.position.x);
			play.frames(20);
			Assert.Equal(lane, play.game.car.transform.position.x);
			Assert.False(ApplicationModel.isCrashed);
		}
	}

	[Fact]
	public void Traffic_drives_with_the_player_or_oncoming_after_the_mode_and_side_and_keeps_coming() {
		foreach (var (mode, side) in new[] { ("One Way", 0), ("Two Way", 0), ("Two Way", 1), ("Racing", 1) }) {
			var play = new Play();
			PlayerPrefs.SetInt("Left_traffic", side);
			play.run("touch gas");
			play.start_run(mode);
			play.frames(60 * 20);
			// Only clones with a controllerBotCar count as traffic.
			var traffic = Engine.objects.Where(o => o.GetComponent<controllerBotCar>() != null && o.name.EndsWith("(Clone)")).ToList();
			Assert.True(traffic.Count >= 4);
			Assert.Contains(traffic, t => t.transform.position.z > play.game.car.transform.position.z + 40);
			foreach (GameObject t in traffic) {
				// The far lanes are x below -2 for side 0 and x above -0.5 for side 1. Only Two
				// Way turns the cars there to 180 degrees, toward the player; every other car
				// heads at 0.
				bool far_lanes = side == 0 ? t.transform.position.x < -2 : t.transform.position.x > -0.5f;
				Assert.Equal(mode == "Two Way" && far_lanes ? 180 : 0, t.transform.eulerAngles.y, 1);
			}
		}
	}

	[Fact]
	public void The_rival_changes_lane_round_a_car_ahead_brakes_when_boxed_in_and_matches_a_car_at_its_nose() {
		var play = new Play();
		play.run("touch gas");
		play.start_run("Racing");
		play.frames(300);
		GameObject rival = play.game.racing_car;
		var racing = rival.GetComponent<racing_controller>();
		// Three clones are kept for the layouts, and every clone is first parked at x 60, z 0,
		// clear of the road.
		var traffic = Engine.objects.Where(o => o.GetComponent<controllerBotCar>() != null && o.name.EndsWith("(Clone)")).Take(3).ToArray();
		// In each layout the rival sits at x -3.64 in row 3, the player 60 behind, one car ahead
		// in the rival's lane, and one car on each side at x 0.19 and -7.
		foreach (GameObject t in Engine.objects.Where(o => o.GetComponent<controllerBotCar>() != null && o.name.EndsWith("(Clone)"))) play.place(t, 60, 0);
		// The probes reach further the faster the rival goes: at 16 m/s a lane's near cell is 5.7 to 11.7
		// ahead of the rival's middle, its far cell 9.2 to 15.2; the cars are 4.4 long.
		void layout(float ahead, float sides) {
			racing.current_row = 3;
			float z = rival.transform.position.z;
			play.place(rival, -3.64f, z);
			play.place(play.game.car, 3.75f, z - 60);
			play.place(traffic[0], -3.64f, z + ahead);
			play.place(traffic[1], 0.19f, z + sides);
			play.place(traffic[2], -7, z + sides);
			for (int frame = 0; frame < 2; frame++) {
				rival.GetComponent<Drivetrain>().velo = 16;
				play.frames(1);
			}
		}
		// At 8 ahead the car spans 5.8 to 10.2, which meets the near cell. With the sides 60
		// ahead, the rival moves to row 2. At 15 ahead a side car spans 12.8 to 17.2, which meets
		// both side lanes' far cells, so the rival keeps row 3 and brakes fully.
		layout(8, 60);
		Assert.Equal(2, racing.current_row);
		layout(8, 15);
		Assert.Equal(3, racing.current_row);
		Assert.Equal(1, rival.GetComponent<Drivetrain>().brake);

		// With a car 4.5 ahead in its path, the rival's z velocity must match that car's.
		play.place(traffic[0], rival.transform.position.x, rival.transform.position.z + 4.5f);
		play.frames(1);
		Assert.Equal(traffic[0].GetComponent<Rigidbody>().velocity.z, rival.GetComponent<Rigidbody>().velocity.z, 0);

		// A block of its own, with no parent, stops the rival at its nose.
		play.place(traffic[0], 60, 0);
		var block = new GameObject("block");
		block.AddComponent<BoxCollider>().size = new Vector3(2, 1.2f, 2);
		block.AddComponent<Rigidbody>().isKinematic = true;
		play.place(block, rival.transform.position.x, rival.transform.position.z + 3.2f);
		play.frames(1);
		Assert.Equal(0, rival.GetComponent<Rigidbody>().velocity.z);
		Assert.Equal(0, Debug.errors);

		// Heading straight but off its lane's centre, the rival is not yet level there.
		play.place(block, 60, 0);
		// The rival stays at x -3.64 while its row is set to 1, and it is turned 1 degree. After
		// one frame it must have angularDrag 1.
		racing.current_row = 1;
		rival.transform.eulerAngles = new Vector3(0, 1, 0);
		play.frames(1);
		Assert.Equal(1, rival.GetComponent<Rigidbody>().angularDrag);
	}

	[Fact]
	public void A_rival_first_at_the_finish_makes_the_player_second_with_no_bonus() {
		var play = new Play();
		play.start_run("Racing");
		play.frames(200);
		// At z 4780 the rival is placed near the finish and must have finished within a second.
		play.place(play.game.racing_car, -3.64f, 4780);
		play.frames(60);
		Assert.True(ApplicationModel.isRacing_car_finished);
		play.place(play.game.car, 0, 4700);
		play.run("touch gas");
		play.until(() => ApplicationModel.show_result);
		// A player who finishes second gets #2, a winner_point of 0, and "-" beside "#1 place:".
		Assert.True(play.shows("#2") && !play.shows("#1"));
		Assert.Equal(0, play.game.winner_point);
		Assert.True(play.shows("#1 place:") && play.shows("-"));
	}

	[Fact]
	public void Each_location_streams_its_own_parts_for_6_km_and_browsing_shifts_the_road() {
		// Each location must show, after 6 km of held gas, only its own part names: the first word
		// of each view line that starts with "part". Desert's parts appear as clones.
		foreach (var (location, names) in new[] { ("Highway", "part3 part4 part5 part6 part7"), ("City", "part1 part2"), ("Desert", "part8(Clone) part9(Clone) part10(Clone)") }) {
			var play = new Play();
			play.run("touch gas");
			play.start_run("One Way", location);
			play.until(() => play.game.distance_covered > 6000);
			string view = play.run("view");
			var parts = view.Split('\n').Where(l => l.StartsWith("part")).Select(l => l.Split(' ')[0]).ToList();
			Assert.NotEmpty(parts);
			Assert.All(parts, p => Assert.Contains(p, names.Split(' ')));
			Assert.False(ApplicationModel.isCrashed);
		}
		var menu = new Play();
		menu.frames(1);
		menu.tap("next");
		float trigger = menu.game.triger.transform.position.z;
		// In the menu the trigger starts at -50. Browsing moves it and allParts[2] to 450, a shift
		// of 500.
		Assert.Equal(-50, trigger);
		menu.until(() => menu.game.triger.transform.position.z != trigger);
		Assert.Equal(450, menu.game.triger.transform.position.z);
		Assert.Equal(450, menu.game.allParts[2].transform.position.z);
	}

	[Fact]
	public void The_pause_menu_replays_opens_settings_and_goes_to_the_main_menu() {
		var play = new Play();
		play.start_run();
		play.hold("gas", 300);
		play.tap("pause");
		play.tap("Replay");
		play.frames(1);
		// Replay from the pause menu resets the distance, restores timeScale 1 and closes the
		// pause menu.
		Assert.True(play.game.distance_covered < 1 && Time.timeScale == 1 && !ApplicationModel.show_pause_menu);
		play.tap("pause");
		play.tap("Settings");
		// Settings opened from the pause menu show OK and the Quality: Low label.
		Assert.True(play.shows("OK") && play.shows("Quality: Low"));
		play.tap("OK");
		play.tap("Main Menu");
		play.until(() => ApplicationModel.level == 0 && play.game.loading_index == 0);
		Assert.True(play.shows("Play") && !ApplicationModel.show_pause_menu);
		// Back in the menu, one next selects cars[1], so the browsing starts again from cars[0].
		play.tap("next");
		Assert.Same(play.scene.cars[1], play.game.car);
	}
}
