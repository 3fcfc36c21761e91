// One test a job of the game (../shared/DESIGN.md), each from a fresh start of the example's scene.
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
}
