// One test a job of the game (../shared/DESIGN.md), each from a fresh start of the example's scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a new Play, which resets the engine and every static field of the game's
/// assembly to its first value. It writes to a new temporary save directory unless an earlier one
/// is passed in. The assembly turns off xunit's parallel runs because all of this state is global.
/// </summary>
public class JobTests {
	[Fact]
	public void Menu_shows_the_car_its_bars_money_top3_settings_and_play_and_the_road_streams() {
		// shows reads only what the last frame drew, so at least one frame must run before any
		// shows check.
		var play = new Play();
		play.frames(5);
		Assert.True(play.shows("Horse Power") && play.shows("Max Speed") && play.shows("Steering") && play.shows("Braking"));
		Assert.True(play.shows("$ 0") && play.shows("TOP 3:") && play.shows("SETTINGS") && play.shows("Play"));
		// run("view") returns the host's listing of what is in view; the menu must already list
		// the first car's combined mesh.
		Assert.Contains("car1/Combined mesh", play.run("view"));
		// At 60 frames a second of game time, 60 * 30 frames is half a minute. In that time the
		// trigger must move at least 500 ahead while the menu is idle.
		float trigger = play.game.triger.transform.position.z;
		play.frames(60 * 30);
		Assert.True(play.game.triger.transform.position.z >= trigger + 500);
		// Debug.errors counts LogException calls. Play resets it to 0, so any exception logged
		// during this test fails here.
		Assert.Equal(0, Debug.errors);
	}

	[Fact]
	public void Previous_and_next_browse_the_cars_and_wrap() {
		var play = new Play();
		play.frames(1);
		// From the first car, previous must land on cars[4], which is the wrap named in the test.
		play.tap("previous");
		play.frames(2);
		Assert.Same(play.scene.cars[4], play.game.car);
		// The camera's CarCameras target must follow the browsed car.
		Assert.Same(play.game.car.transform, play.scene.camera.GetComponent<CarCameras>().target);
		// A locked car shows its price and BUY in place of Play.
		Assert.True(play.shows("3000$") && play.shows("BUY") && !play.shows("Play"));
		play.frames(70);
		// After 70 more frames, next from cars[4] must return to cars[0].
		play.tap("next");
		play.frames(2);
		Assert.Same(play.scene.cars[0], play.game.car);
		Assert.True(play.shows("Play"));
	}

	[Fact]
	public void A_locked_car_is_bought_with_enough_money() {
		var play = new Play();
		// Money is set before the first frame so the menu starts with 700. Buying the 500$ car
		// then leaves 700 - 500 = 200, the value checked below.
		PlayerPrefs.SetInt("money", 700);
		play.frames(1);
		play.tap("next");
		play.frames(2);
		play.tap("BUY");
		Assert.True(play.shows("Do you want to buy \n this car for 500$?"));
		play.tap("YES");
		play.frames(1);
		Assert.Equal(200, PlayerPrefs.GetInt("money"));
		Assert.True(play.shows("$ 200") && play.shows("Play"));
	}

	[Fact]
	public void Watching_the_ad_unlocks_car_4_for_good() {
		var play = new Play();
		play.frames(1);
		// Three nexts from cars[0] reach cars[3], whose saved flag is read below under the key
		// car4. Each next is followed by 70 frames.
		for (int i = 0; i < 3; i++) {
			play.tap("next");
			play.frames(70);
		}
		Assert.True(play.shows("Watch & \n Get it free") && !play.shows("Play"));
		play.tap("Watch");
		play.frames(2);
		Assert.True(play.shows("Play"));
		// Debug.output points at play.log, so the rewarded video appears only as this logged line.
		Assert.Contains("Appodeal: show rewarded video", play.log.ToString());
		// Building a Play on the same save directory restarts the game as a new process would. The
		// flag must survive that restart.
		var again = new Play(play.save_dir);
		Assert.Equal(1, PlayerPrefs.GetInt("car4"));
	}

	[Fact]
	public void An_unlocked_car_is_painted_with_the_colour_buttons() {
		var play = new Play();
		play.frames(1);
		// GUI.drawn keeps each element of the last frame with its text, kind and rect. The tap
		// lands 5 units inside the blue button's corner.
		var blue = GUI.drawn.First(d => d.text == "blue");
		play.run($"tap {blue.rect.x + 5} {blue.rect.y + 5}");
		Assert.Equal(Color.blue, play.scene.cars[0].GetComponent<spcification>().car_mat.color);
		// The view line gives the mesh's position and then its colour, printed as RGBA.
		Assert.Contains("car1/Combined mesh (0.0, 0.5, -19", play.run("view"));
		Assert.Contains("RGBA(0.00, 0.00, 1.00, 1.00)", play.run("view"));
	}

	[Fact]
	public void Settings_are_applied_and_saved_on_ok_and_kept_on_restart() {
		var play = new Play();
		play.frames(1);
		// Each tap moves a button to its next choice and its label with it. Quality goes Low to
		// Normal (level 2). Steering goes TOUCH to WHEEL to TILT (mode 2). Acceleration goes
		// MANUAL to AUTO (1). Traffic goes Right-Hand to Left-Hand (1).
		play.tap("SETTINGS");
		play.tap("Quality: Low");
		play.tap("Steering:  TOUCH");
		play.tap("Steering: WHEEL");
		play.tap("Acceleration: MANUAL");
		play.tap("Right-Hand Traffic");
		var bar = GUI.drawn.First(d => d.kind == "Scrollbar");
		// Tapping the middle of the scrollbar sets the view range that is saved as Range.
		play.run($"tap {bar.rect.x + bar.rect.width / 2} {bar.rect.y + 5}");
		// Nothing is applied before OK, so steering_mode is still 0.
		Assert.Equal(0, ApplicationModel.steering_mode);
		play.tap("OK");
		Assert.False(ApplicationModel.show_s);
		Assert.Equal((2, 2, 1, 1), (QualitySettings.GetQualityLevel(), ApplicationModel.steering_mode, ApplicationModel.auto_acc, ApplicationModel.is_left_handed));
		Assert.Equal(177, PlayerPrefs.GetInt("Range"));
		var again = new Play(play.save_dir);
		again.frames(1);
		// After the restart, the saved Range becomes the camera's farClipPlane.
		Assert.Equal(177, again.scene.camera.GetComponent<Camera>().farClipPlane);
		again.tap("SETTINGS");
		Assert.True(again.shows("Quality: Normal") && again.shows("Steering: TILT") && again.shows("Acceleration: AUTO") && again.shows("Left-Hand Traffic"));
		Assert.Equal((2, 1, 1), (ApplicationModel.steering_mode, ApplicationModel.auto_acc, ApplicationModel.is_left_handed));
	}

	[Fact]
	public void Play_chooses_traffic_and_location_fades_and_starts_the_run_and_back_returns() {
		var play = new Play();
		play.frames(1);
		// The choice goes Play, then a traffic mode, then a location. Each BACK steps up one
		// level.
		play.tap("Play");
		Assert.True(play.shows("TRAFFIC MODE:"));
		play.choose("Two Way");
		Assert.True(play.shows("Location:"));
		play.tap("BACK");
		Assert.True(play.shows("TRAFFIC MODE:"));
		play.tap("BACK");
		Assert.True(play.shows("Play"));
		// start_run picks the options again and waits until level 1 and loading_index 0, which
		// means the fades are over.
		play.start_run("Two Way", "City");
		Assert.Equal(1, ApplicationModel.level);
		Assert.True(play.shows("0.00km") && play.shows("pause"));
		Assert.Contains("GUITexture", play.screen());
		// Two Way clears isOneDirection, and the City location is expected to give part_mode 1.
		Assert.False(ApplicationModel.isOneDirection);
		Assert.Equal(1, ApplicationModel.part_mode);
	}

	[Fact]
	public void Driving_shows_distance_speed_score_and_band_and_traffic_flows() {
		var play = new Play();
		play.start_run();
		// 600 frames of held gas is ten seconds of game time. The HUD must show the speed
		// truncated to whole km/h and the score after " $ ".
		play.hold("gas", 600);
		Assert.True(play.game.absVelo > 100);
		Assert.True(play.shows($"{(int)play.game.absVelo}km/h"));
		Assert.True(play.game.score > 0 && play.shows(" $ " + (int)play.game.score));
		Assert.True(play.shows("+20%") || play.shows("+40%"));
		Assert.Contains("(Clone)/Combined mesh", play.run("view"));
		float speed = play.game.absVelo;
		// A second of braking must take off more than 50 km/h.
		play.hold("brake", 60);
		Assert.True(play.game.absVelo < speed - 50);
		Assert.Equal(0, Debug.errors);
	}

	[Fact]
	public void Leaving_the_road_ends_the_run_in_results_and_banks_money_and_best() {
		var play = new Play();
		play.start_run();
		play.hold("gas", 600);
		// crash holds gas and left until the results show. Money and best both start at 0 in a
		// fresh save, so each must equal this run's score.
		play.crash();
		int score = (int)play.game.score;
		Assert.True(score > 0 && play.shows("+$" + score) && play.shows("Distance Covered:"));
		Assert.Equal((score, score), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("best")));
		// The results screen leaves timeScale at 0.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Pause_stops_the_run_and_resume_goes_on() {
		var play = new Play();
		play.start_run();
		play.hold("gas", 120);
		// While paused, a second of frames must leave the car's z unchanged. Half a second after
		// RESUME it must have moved on.
		play.tap("pause");
		play.frames(1);
		Assert.True(play.shows("RESUME") && play.shows("Replay") && play.shows("Settings") && play.shows("Main Menu"));
		float z = play.game.car.transform.position.z;
		play.frames(60);
		Assert.Equal(z, play.game.car.transform.position.z);
		play.tap("RESUME");
		play.frames(30);
		Assert.True(play.game.car.transform.position.z > z);
		Assert.True(play.shows("pause"));
	}

	[Fact]
	public void Replay_from_the_results_starts_the_run_again() {
		var play = new Play();
		play.start_run();
		play.hold("gas", 300);
		play.crash();
		play.tap("Replay");
		// 200 frames cover the fades. The new run must be back at full timeScale with little
		// distance covered and the car at x 0, even though the crash steered it off the road.
		play.frames(200);
		Assert.Equal(1, ApplicationModel.level);
		Assert.Equal(1, Time.timeScale);
		Assert.True(play.shows("pause") && play.game.distance_covered < 50);
		Assert.Equal(0, play.game.car.transform.position.x);
	}

	[Fact]
	public void Main_menu_from_the_results_shows_the_menu() {
		var play = new Play();
		play.start_run();
		play.crash();
		play.tap("Main Menu");
		play.frames(200);
		Assert.Equal(0, ApplicationModel.level);
		Assert.True(play.shows("Play") && play.shows("TOP 3:") && play.shows("next"));
		// A run must start again from the menu reached through the results.
		play.start_run();
		Assert.True(play.shows("pause") && play.shows("0.00km"));
	}

	[Fact]
	public void Submit_best_puts_the_named_score_on_the_top_list_and_the_menu_keeps_it() {
		var play = new Play();
		play.start_run();
		play.hold("gas", 600);
		play.crash();
		int best = PlayerPrefs.GetInt("best");
		// The results button carries the best score in its text.
		play.tap("Submit Best:\n" + best);
		Assert.True(play.shows("Name:"));
		// Submit with the name still empty keeps the name form open.
		play.tap("Submit");
		Assert.True(play.shows("Name:"));
		var field = GUI.drawn.First(d => d.kind == "TextField");
		// Both commands go in one run call: the text is typed, then the field is tapped.
		play.run("type Road Runner", $"tap {field.rect.x + 5} {field.rect.y + 5}");
		play.tap("Submit");
		play.frames(2);
		Assert.True(play.shows("Top:") && play.shows("Road Runner") && play.shows(best.ToString()));
		play.tap("Back");
		Assert.True(play.shows("Main Menu"));
		// The name and best must still be on the menu's list within three frames of a restart on
		// the same save directory.
		var again = new Play(play.save_dir);
		again.frames(3);
		Assert.True(again.shows("Road Runner") && again.shows(best.ToString()));
	}

	[Fact]
	public void A_race_counts_down_holds_both_cars_and_ends_at_the_finish() {
		var play = new Play();
		// The gas is touched before the run starts, so it is held from the first frame of the
		// countdown.
		play.run("touch gas");
		play.start_run("Racing", "Highway");
		// Both cars must start held at z -200.
		Assert.Equal(-200, play.game.car.transform.position.z);
		Assert.Equal(-200, play.game.racing_car.transform.position.z);
		play.until(() => ApplicationModel.show_result);
		// seen gathers every text drawn while until runs, so the countdown texts and the places
		// are checked even though they have left the screen.
		Assert.Subset(play.seen, new HashSet<string> { "3", "2", "1", "GO!", "#1", "#2" });
		Assert.True(ApplicationModel.show_result);
		Assert.Equal(ApplicationModel.isWin, play.shows("#1"));
		Assert.Equal(!ApplicationModel.isWin, play.shows("#2"));
		Assert.True(play.shows("#1 place:"));
		var settings = play.scene.camera.GetComponent<show_settings>();
		// The two textures' first pixels must hold the rival's colour and the player's colour, and
		// the player's colour must be red.
		Assert.Equal((settings.racing_car, settings.car), (settings.car_2d_1.GetPixel(0, 0), settings.car_2d_2.GetPixel(0, 0)));
		Assert.Equal(Color.red, settings.car);
	}

	[Fact]
	public void Trains_run_and_return_and_the_menu_sign_hides_in_a_run_and_shows_again_in_the_menu() {
		var play = new Play();
		GameObject train = play.scene.train, desert_train = play.scene.desert_train;
		play.frames(60 * 10);
		// After ten seconds each train is pushed 2 to the side. Fourteen seconds later both must
		// be back on x -23 and 25, within the z ranges checked.
		train.transform.position = train.transform.position + new Vector3(2, 0, 0);
		desert_train.transform.position = desert_train.transform.position + new Vector3(2, 0, 0);
		play.frames(60 * 14);
		Assert.InRange(train.transform.position.z, 300, 400);
		Assert.InRange(desert_train.transform.position.z, 200, 400);
		Assert.Equal((-23, 25), (train.transform.position.x, desert_train.transform.position.x));
		Renderer sign = play.scene.menu_sign.GetComponent<Renderer>();
		// The sign counts as shown only when its object is active in the hierarchy and its
		// renderer is enabled.
		System.Func<bool> shown = () => sign.gameObject.activeInHierarchy && sign.enabled;
		Assert.True(shown());
		play.start_run();
		Assert.False(shown());
		play.tap("pause");
		play.tap("Main Menu");
		// 300 frames are given to the fades back to the menu.
		play.frames(300);
		Assert.True(shown());
	}
}
