// One test a job of the game (../shared/DESIGN.md), each from a fresh start of the example's scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests {
	[Fact]
	public void Menu_shows_the_car_its_bars_money_top3_settings_and_play_and_the_road_streams() {
		var play = new Play();
		play.Frames(5);
		Assert.True(play.Shows("Horse Power") && play.Shows("Max Speed") && play.Shows("Steering") && play.Shows("Braking"));
		Assert.True(play.Shows("$ 0") && play.Shows("TOP 3:") && play.Shows("SETTINGS") && play.Shows("Play"));
		Assert.Contains("car1/Combined mesh", play.Run("view"));
		float trigger = play.game.triger.transform.position.z;
		play.Frames(60 * 30);
		Assert.True(play.game.triger.transform.position.z >= trigger + 500);
		Assert.Equal(0, Debug.errors);
	}

	[Fact]
	public void Previous_and_next_browse_the_cars_and_wrap() {
		var play = new Play();
		play.Frames(1);
		play.Tap("previous");
		play.Frames(2);
		Assert.Same(play.scene.cars[4], play.game.car);
		Assert.Same(play.game.car.transform, play.scene.camera.GetComponent<CarCameras>().target);
		Assert.True(play.Shows("3000$") && play.Shows("BUY") && !play.Shows("Play"));
		play.Frames(70);
		play.Tap("next");
		play.Frames(2);
		Assert.Same(play.scene.cars[0], play.game.car);
		Assert.True(play.Shows("Play"));
	}

	[Fact]
	public void A_locked_car_is_bought_with_enough_money() {
		var play = new Play();
		PlayerPrefs.SetInt("money", 700);
		play.Frames(1);
		play.Tap("next");
		play.Frames(2);
		play.Tap("BUY");
		Assert.True(play.Shows("Do you want to buy \n this car for 500$?"));
		play.Tap("YES");
		play.Frames(1);
		Assert.Equal(200, PlayerPrefs.GetInt("money"));
		Assert.True(play.Shows("$ 200") && play.Shows("Play"));
	}

	[Fact]
	public void Watching_the_ad_unlocks_car_4_for_good() {
		var play = new Play();
		play.Frames(1);
		for (int i = 0; i < 3; i++) {
			play.Tap("next");
			play.Frames(70);
		}
		Assert.True(play.Shows("Watch & \n Get it free") && !play.Shows("Play"));
		play.Tap("Watch");
		play.Frames(2);
		Assert.True(play.Shows("Play"));
		Assert.Contains("Appodeal: show rewarded video", play.log.ToString());
		var again = new Play(play.save_dir);
		Assert.Equal(1, PlayerPrefs.GetInt("car4"));
	}

	[Fact]
	public void An_unlocked_car_is_painted_with_the_colour_buttons() {
		var play = new Play();
		play.Frames(1);
		var blue = GUI.drawn.First(d => d.text == "blue");
		play.Run($"tap {blue.rect.x + 5} {blue.rect.y + 5}");
		Assert.Equal(Color.blue, play.scene.cars[0].GetComponent<spcification>().car_mat.color);
		Assert.Contains("car1/Combined mesh (0.0, 0.5, -19", play.Run("view"));
		Assert.Contains("RGBA(0.00, 0.00, 1.00, 1.00)", play.Run("view"));
	}

	[Fact]
	public void Settings_are_applied_and_saved_on_ok_and_kept_on_restart() {
		var play = new Play();
		play.Frames(1);
		play.Tap("SETTINGS");
		play.Tap("Quality: Low");
		play.Tap("Steering:  TOUCH");
		play.Tap("Steering: WHEEL");
		play.Tap("Acceleration: MANUAL");
		play.Tap("Right-Hand Traffic");
		var bar = GUI.drawn.First(d => d.kind == "Scrollbar");
		play.Run($"tap {bar.rect.x + bar.rect.width / 2} {bar.rect.y + 5}");
		Assert.Equal(0, ApplicationModel.steering_mode);
		play.Tap("OK");
		Assert.False(ApplicationModel.show_s);
		Assert.Equal((2, 2, 1, 1), (QualitySettings.GetQualityLevel(), ApplicationModel.steering_mode, ApplicationModel.auto_acc, ApplicationModel.is_left_handed));
		Assert.Equal(177, PlayerPrefs.GetInt("Range"));
		var again = new Play(play.save_dir);
		again.Frames(1);
		again.Tap("SETTINGS");
		Assert.True(again.Shows("Quality: Normal") && again.Shows("Steering: TILT") && again.Shows("Acceleration: AUTO") && again.Shows("Left-Hand Traffic"));
		Assert.Equal((2, 1, 1), (ApplicationModel.steering_mode, ApplicationModel.auto_acc, ApplicationModel.is_left_handed));
	}

	[Fact]
	public void Play_chooses_traffic_and_location_fades_and_starts_the_run_and_back_returns() {
		var play = new Play();
		play.Frames(1);
		play.Tap("Play");
		Assert.True(play.Shows("TRAFFIC MODE:"));
		play.Choose("Two Way");
		Assert.True(play.Shows("Location:"));
		play.Tap("BACK");
		Assert.True(play.Shows("TRAFFIC MODE:"));
		play.Tap("BACK");
		Assert.True(play.Shows("Play"));
		play.StartRun("Two Way", "City");
		Assert.Equal(1, ApplicationModel.level);
		Assert.True(play.Shows("0.00km") && play.Shows("pause"));
		Assert.Contains("GUITexture", play.Screen());
		Assert.False(ApplicationModel.isOneDirection);
		Assert.Equal(1, ApplicationModel.part_mode);
	}

	[Fact]
	public void Driving_shows_distance_speed_score_and_band_and_traffic_flows() {
		var play = new Play();
		play.StartRun();
		play.Hold("gas", 600);
		Assert.True(play.game.absVelo > 100);
		Assert.True(play.Shows($"{(int)play.game.absVelo}km/h"));
		Assert.True(play.game.score > 0 && play.Shows(" $ " + (int)play.game.score));
		Assert.True(play.Shows("+20%") || play.Shows("+40%"));
		Assert.Contains("(Clone)/Combined mesh", play.Run("view"));
		float speed = play.game.absVelo;
		play.Hold("brake", 60);
		Assert.True(play.game.absVelo < speed - 50);
		Assert.Equal(0, Debug.errors);
	}

	[Fact]
	public void Leaving_the_road_ends_the_run_in_results_and_banks_money_and_best() {
		var play = new Play();
		play.StartRun();
		play.Hold("gas", 600);
		play.Crash();
		int score = (int)play.game.score;
		Assert.True(score > 0 && play.Shows("+$" + score) && play.Shows("Distance Covered:"));
		Assert.Equal((score, score), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("best")));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Pause_stops_the_run_and_resume_goes_on() {
		var play = new Play();
		play.StartRun();
		play.Hold("gas", 120);
		play.Tap("pause");
		play.Frames(1);
		Assert.True(play.Shows("RESUME") && play.Shows("Replay") && play.Shows("Settings") && play.Shows("Main Menu"));
		float z = play.game.car.transform.position.z;
		play.Frames(60);
		Assert.Equal(z, play.game.car.transform.position.z);
		play.Tap("RESUME");
		play.Frames(30);
		Assert.True(play.game.car.transform.position.z > z);
		Assert.True(play.Shows("pause"));
	}

	[Fact]
	public void Replay_from_the_results_starts_the_run_again() {
		var play = new Play();
		play.StartRun();
		play.Hold("gas", 300);
		play.Crash();
		play.Tap("Replay");
		play.Frames(200);
		Assert.Equal(1, ApplicationModel.level);
		Assert.Equal(1, Time.timeScale);
		Assert.True(play.Shows("pause") && play.game.distance_covered < 50);
		Assert.Equal(0, play.game.car.transform.position.x);
	}

	[Fact]
	public void Main_menu_from_the_results_shows_the_menu() {
		var play = new Play();
		play.StartRun();
		play.Crash();
		play.Tap("Main Menu");
		play.Frames(200);
		Assert.Equal(0, ApplicationModel.level);
		Assert.True(play.Shows("Play") && play.Shows("TOP 3:") && play.Shows("next"));
		play.StartRun();
		Assert.True(play.Shows("pause") && play.Shows("0.00km"));
	}

	[Fact]
	public void Submit_best_puts_the_named_score_on_the_top_list_and_the_menu_keeps_it() {
		var play = new Play();
		play.StartRun();
		play.Hold("gas", 600);
		play.Crash();
		int best = PlayerPrefs.GetInt("best");
		play.Tap("Submit Best:\n" + best);
		Assert.True(play.Shows("Name:"));
		play.Tap("Submit");
		Assert.True(play.Shows("Name:"));
		var field = GUI.drawn.First(d => d.kind == "TextField");
		play.Run("type Road Runner", $"tap {field.rect.x + 5} {field.rect.y + 5}");
		play.Tap("Submit");
		play.Frames(2);
		Assert.True(play.Shows("Top:") && play.Shows("Road Runner") && play.Shows(best.ToString()));
		play.Tap("Back");
		Assert.True(play.Shows("Main Menu"));
		var again = new Play(play.save_dir);
		again.Frames(3);
		Assert.True(again.Shows("Road Runner") && again.Shows(best.ToString()));
	}

	[Fact]
	public void A_race_counts_down_holds_both_cars_and_ends_at_the_finish() {
		var play = new Play();
		play.Run("touch gas");
		play.StartRun("Racing", "Highway");
		Assert.Equal(-200, play.game.car.transform.position.z);
		Assert.Equal(-200, play.game.racing_car.transform.position.z);
		play.Until(() => ApplicationModel.show_result);
		Assert.Subset(play.seen, new HashSet<string> { "3", "2", "1", "GO!", "#1", "#2" });
		Assert.True(ApplicationModel.show_result);
		Assert.Equal(ApplicationModel.isWin, play.Shows("#1"));
		Assert.Equal(!ApplicationModel.isWin, play.Shows("#2"));
		Assert.True(play.Shows("#1 place:"));
		var settings = play.scene.camera.GetComponent<show_settings>();
		Assert.Equal((settings.racing_car, settings.car), (settings.car_2d_1.GetPixel(0, 0), settings.car_2d_2.GetPixel(0, 0)));
		Assert.Equal(Color.red, settings.car);
	}

	[Fact]
	public void Trains_run_and_return_and_the_menu_sign_hides_in_a_run() {
		var play = new Play();
		play.Frames(60 * 24);
		float z = play.scene.train.transform.position.z;
		Assert.True(z > 300 - 30 * 24 && z <= 400);
		Assert.True(play.scene.desert_train.transform.position.z <= 400);
		Assert.True(play.scene.menu_sign.activeSelf);
		play.StartRun();
		Assert.False(play.scene.menu_sign.activeSelf);
	}
}
