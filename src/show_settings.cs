/*
 * Draws the game's immediate-mode GUI: the money counter, settings panel, pause menu, results
 * screen, leaderboard submission, a top-3 box, car stat bars and a race minimap. Start loads saved
 * settings from PlayerPrefs into fields and into ApplicationModel's static flags. OnGUI then
 * chooses panels on every GUI event from ApplicationModel.level, show_s, show_pause_menu and
 * show_result, plus the local submit_result. Buttons switch panels by flipping those same flags,
 * so control passes through ApplicationModel and the game_controller, Camera and FlareLayer
 * components on this GameObject. Layout is given in 1366x730 reference units and scaled by
 * scale_widht and scale_height.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class show_settings : MonoBehaviour 
{
	public Texture circle;
	public Texture circle2;
	public Texture circle_white_edge;
	public Texture rounded_circle;
	public Texture rect_whit_edge;
	public Texture rect_with_alpha;
	public Texture rect_whit_red_edge;
	public Texture road_2d;
	public Texture2D car_2d;
	public Texture2D car_2d_1;
	public Texture2D car_2d_2;
	public Texture bar;
	/// <summary>
	/// Full-scale bar length in reference units for show_bars; each bar's background is drawn at
	/// twice this value, and height places the first bar row above the screen bottom.
	/// </summary>
	public int width;
	public int height;
	public int width2;
	public int height2;
	public int width3;
	public int height3;
	public int width4;
	public int height4;
	public Texture rectangle;
	public GUIStyle text_style;
	public GUIStyle text_field;
	public GUIStyle text_style2;
	public GUIStyle align_left;
	public GUIStyle align_right;
	public GUISkin style;
	/// <summary>
	/// Holds 1, 2 or 3 (Low, Normal, High) and is passed straight to
	/// QualitySettings.SetQualityLevel as the level index.
	/// </summary>
	public int quality_set_index;
	public int steering_set_index;
	public int acc_set_index;
	/// <summary>
	/// 0 means right-hand traffic and 1 means left-hand; it is saved under the "Left_traffic" key.
	/// </summary>
	public int isLeft_Handed;
	private string quality_name;
	private string steering_type;
	private string acc_type;
	private string trffic_type;
	public float vSbarValue;
	/// <summary>
	/// While true, OnGUI draws the submission panel and suppresses the results screen.
	/// </summary>
	public bool submit_result;
	private dreamloLeaderBoard LD;
	/// <summary>
	/// Stops submision from posting the same score again, since OnGUI runs several times per frame.
	/// </summary>
	private bool submitted;
	public Vector2 scrollPosition;
	/// <summary>
	/// Set by the results screen's Submit button when no player name is stored yet, which makes
	/// submision show the name form.
	/// </summary>
	bool no_name;
	public Material road_mat;
	public Material road_mat_desert;
	float yVelocity;
	float x2;
	public int temp_h,temp_w,temp_w2;
	/// <summary>
	/// Set this to true to rebuild both minimap car icons from racing_car and car on the next
	/// draw_road call.
	/// </summary>
	public bool reSet_colors;
	public Color racing_car;
	public Color car;

	/// <summary>
	/// Loaded from the "name" preference in Start; the empty string means no name has been entered
	/// yet.
	/// </summary>
	private string playerName = string.Empty;

	void Start()
	{
		// submision and show_top3 both dereference LD, so they depend on Start having run first.
		LD= dreamloLeaderBoard.GetSceneDreamloLeaderboard();
		// This asks for the list that the TOP 3 box and the leaderboard panel read.
		LD.LoadScores ();
		// GetInt returns 0 for a missing key, so 0 is treated as a first run: quality 1 is stored
		// and the stored "Range" is left unread.
		int set_setting = PlayerPrefs.GetInt ("Quality");
		playerName = PlayerPrefs.GetString ("name");
		if (set_setting == 0) {
			PlayerPrefs.SetInt ("Quality", 1);
			quality_set_index = 1;
		} else {
			quality_set_index = PlayerPrefs.GetInt ("Quality");
		}
		QualitySettings.SetQualityLevel (quality_set_index, true);
		// At startup, Low and Normal (1 and 2) get the mobile materials and only High gets
		// set_standart_mat.
		if (quality_set_index < 3) {
			set_mobile_mat ();
		} else {
			set_standart_mat ();
		}

		// On a first run only the default 100 is written; vSbarValue and the camera's farClipPlane
		// are not changed here.
		if (set_setting == 0) {
			PlayerPrefs.SetInt ("Range", 100);
		} else {
			vSbarValue = PlayerPrefs.GetInt ("Range");
			gameObject.GetComponent<Camera> ().farClipPlane = vSbarValue;
		}

		ApplicationModel.money = PlayerPrefs.GetInt ("money");
		ApplicationModel.best = PlayerPrefs.GetInt ("best");

		int steering = PlayerPrefs.GetInt ("Steering");
		// A stored 0 is TOUCH steering but also the missing-key value; in that branch
		// ApplicationModel.steering_mode is not assigned and keeps whatever it already held.
		if (steering == 0) {
			PlayerPrefs.SetInt ("Steering", 0);
			steering_set_index = 0;
		} else {
			steering_set_index = PlayerPrefs.GetInt ("Steering");
			ApplicationModel.steering_mode = steering_set_index;
		}

		int acceleration = PlayerPrefs.GetInt ("Acceleration");
		if (acceleration == 0) {
			PlayerPrefs.SetInt ("Acceleration", 0);
			acc_set_index = 0;
		} else {
			acc_set_index = PlayerPrefs.GetInt ("Acceleration");
			ApplicationModel.auto_acc = acc_set_index;
		}

		// A missing key reads as 0, which means right-hand traffic.
		isLeft_Handed = PlayerPrefs.GetInt ("Left_traffic");
		ApplicationModel.is_left_handed = isLeft_Handed;
	}


	/// <summary>
	/// Unity calls this once per GUI event (layout, repaint, input), so every panel is rebuilt on
	/// each call. Panels drawn later appear on top of earlier ones.
	/// </summary>
	void OnGUI()
	{
		if (ApplicationModel.level == 0 || ApplicationModel.show_result) {
			show_money_overAll ();
		}
		if (ApplicationModel.show_s) {
			show_setting ();
		}
		if (ApplicationModel.show_pause_menu) {
			show_pause ();
		}
		// Results stay hidden while the settings panel or the submission panel is open;
		// show_result itself stays as it is, so results come back when those panels close.
		if (ApplicationModel.show_result && !ApplicationModel.show_s && !submit_result)
		{
			show_results ();
		}
		if (submit_result) {
			submision ();
		}

		// The minimap is drawn only during a race on level 1.
		if (ApplicationModel.isRacing && ApplicationModel.level == 1) {
			draw_road ();
		}
	}

	/// <summary>
	/// Vertical offsets of the two minimap icons in reference units, measured up from screen
	/// centre: pos1 is the player car and pos2 is the rival. -149 puts an icon near the bottom of
	/// the 408-unit road strip.
	/// </summary>
	float pos1=-149,pos2=-149;

	/// <summary>
	/// Seconds since the minimap positions last changed; they are refreshed once this passes 1.
	/// </summary>
	public float time_to_update;

	/// <summary>
	/// Builds a one-colour silhouette of car_2d: each pixel whose red channel exceeds 0.2 becomes c
	/// and every other pixel becomes transparent. car_2d must be imported as readable for GetPixel.
	/// If c equals the brown on traffic_car, car_2d itself is returned unchanged.
	/// </summary>
	Texture2D set_color(Color c,Texture2D texture2){
		Texture2D temp = new Texture2D (car_2d.width, car_2d.height);
		if (c != gameObject.GetComponent<traffic_car> ().brown) {
			for (int i = 0; i < temp.height; i++) {
				for (int j = 0; j < temp.width; j++) {
					if (car_2d.GetPixel (j, i).r > 0.2f) {
						temp.SetPixel (j, i, c);
					} else {
						temp.SetPixel (j, i, Color.clear);
					}
				}
			}
			// Apply uploads the SetPixel changes; without it the drawn texture would not show the
			// new colours.
			temp.Apply ();
		} else {
			temp = car_2d;
		}
		return(temp);
	}

	void draw_road(){
		// Time is added only on Repaint events, so deltaTime is counted once per frame even though
		// OnGUI runs several times.
		if (Event.current.type == EventType.Repaint) {
			time_to_update += Time.deltaTime;
		}
		float distance = ApplicationModel.car.transform.position.z;
		// The player's position comes from ApplicationModel.car and the rival's from
		// game_controller.racing_car; only the z coordinate is used.
		float distance_traffic = gameObject.GetComponent<game_controller> ().racing_car.transform.position.z;

		// Clearing the flag after the rebuild means the two textures are allocated once per
		// request, not on every GUI event.
		if (reSet_colors) {
			car_2d_1 = set_color (racing_car, car_2d);
			car_2d_2 = set_color (car, car_2d);
			reSet_colors = false;
		}

		GUI.DrawTexture (new Rect (scale_widht(27), Screen.height/2-scale_height(408)/2, scale_widht(56), scale_height (408)), road_2d);

		if (time_to_update > 1) {
			// Maps track z to an icon offset: (z + 200) * 0.0706 - 149. For example, z = 0 gives
			// 14.12 - 149 = -134.88, near the bottom. z = 4810 gives about 204.7, so anything past
			// 4810 is pinned at 202 near the top.
			if (distance > 4810) {
				pos1 = 202f;
			} else {
				pos1 = (distance + 200f) * 0.0706f - 149;
			}

			if (distance_traffic > 4810) {
				pos2 = 202f;
			} else {
				pos2 = (distance_traffic + 200) * 0.0706f - 149;
			}
			time_to_update = 0f;
		}

		// The rival (pos2, racing_car colour) runs in the left lane at x = 28 and the player
		// (pos1) at x = 60. Subtracting the offset from screen centre moves a larger offset higher
		// up; the cast to int truncates it first.
		GUI.DrawTexture (new Rect (scale_widht(28), Screen.height/2-scale_height((int)pos2), scale_widht(23), scale_height (52)), car_2d_1);
		GUI.DrawTexture (new Rect (scale_widht(60), Screen.height/2-scale_height((int)pos1), scale_widht(23), scale_height (52)), car_2d_2);
	}

	void submision(){
		
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(540)/2, Screen.height/2-scale_height(600)/2, scale_widht(540), scale_height(600)), circle_white_edge);

		text_style.fontSize = scale_widht(50);
		text_style.normal.textColor = Color.white;

		// When a name was already stored as the panel opened, the best score is posted on the
		// first GUI pass and the list view is shown straight away.
		if (!no_name && !submitted) {
			submitted = true;
			LD.AddScore (playerName, ApplicationModel.best);
		}

		if (!submitted) {
			GUI.Box (new Rect (Screen.width/2-scale_widht(360)/2, Screen.height/2-scale_height(200), scale_widht(360), scale_height(40)), "Name:", text_style);
			GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(360)/2, Screen.height/2-scale_height(110), scale_widht(360), scale_height(4)), circle2);

			text_field.fontSize = scale_widht(50);
			text_field.normal.textColor = Color.white;
			// The text field is limited to 14 characters; its return value has to be stored back
			// each event or typed text would be lost.
			playerName = GUI.TextField (new Rect (Screen.width/2-scale_widht(360)/2, Screen.height/2-scale_height(90), scale_widht(360), scale_height(50)), playerName, 14, text_field);
			GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(360)/2, Screen.height/2-scale_height(10), scale_widht(360), scale_height(4)), circle2);


			text_style.normal.textColor = Color.green;
			if (GUI.Button (new Rect (Screen.width/2-scale_widht(50), Screen.height/2+scale_height(60), scale_widht(100), scale_height(120)), "Submit", text_style)) {
				// Empty names are ignored. A non-empty name is saved to preferences, so later
				// submissions skip this form.
				if (!playerName.Equals (string.Empty)) {
					LD.AddScore (playerName, ApplicationModel.best);
					submitted = true;
					PlayerPrefs.SetString ("name", playerName);
				}
			}
			text_style.fontSize = scale_widht(28);
			text_style.normal.textColor = Color.red;
			if (GUI.Button (new Rect (Screen.width/2-scale_widht(50), Screen.height/2+scale_height(130), scale_widht(100), scale_height(120)), "Back", text_style)) {
				// This Back clears only submit_result and leaves ApplicationModel.show_result
				// false, unlike the Back in the list view below.
				submit_result = false;
			}
		} else {


			// The list is null until the scores requested in Start have arrived, and then
			// "Loading..." is shown.
			List <dreamloLeaderBoard.Score>topscores =  LD.ToListHighToLow();
			GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(360)/2, Screen.height/2-scale_height(170), scale_widht(360), scale_height(4)), circle2);
			if (topscores == null) {
				GUI.Box (new Rect (Screen.width/2-scale_widht(360)/2, Screen.height/2-scale_height(240), scale_widht(360), scale_height(40)), "Loading...", text_style);

			} else {
				GUI.Box (new Rect (Screen.width/2-scale_widht(360)/2, Screen.height/2-scale_height(240), scale_widht(360), scale_height(40)), "Top:", text_style);

				align_left.normal.textColor = Color.white;
				align_right.normal.textColor = Color.white;
				text_style.normal.textColor = Color.white;
				align_right.fontSize = scale_widht(28);
				align_left.fontSize = scale_widht(28);
				int max_list = 50;
				int number_index = 0;

				// The scroll content is 2000 reference units tall; at 35 units per row, the 50-row
				// cap fills 1750 of them.
				scrollPosition = GUI.BeginScrollView(new Rect(scale_widht(522), scale_height(201), scale_widht(345), scale_height(316)), scrollPosition, new Rect(scale_widht(513), scale_height(241), scale_widht(324), scale_height(2000)));
				foreach (dreamloLeaderBoard.Score currentScore in topscores)
				{
					number_index++;
					text_style.fontSize = scale_widht(28);

					align_left.normal.textColor = Color.yellow;
					GUI.Box (new Rect (Screen.width/2-scale_widht(173), Screen.height/2-scale_height(190) + scale_height(number_index*35), scale_widht(200), scale_height(120)), number_index+string.Empty, align_left);
					align_left.normal.textColor = Color.white;

					string name = currentScore.playerName.Replace("+", " ");

					GUI.Box (new Rect (Screen.width/2-scale_widht(145), Screen.height/2-scale_height(190) + scale_height(number_index*35), scale_widht(200), scale_height(120)), name, align_left);
					GUI.Box (new Rect (Screen.width/2-scale_widht(43), Screen.height/2-scale_height(190) + scale_height(number_index*35), scale_widht(200), scale_height(120)), currentScore.score.ToString (), align_right);

					// Stops after 50 entries, whatever the length of the loaded list.
					if (number_index >= max_list) {
						break;
					}
				}
				GUI.EndScrollView();
			}
			GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(360)/2, Screen.height/2+scale_height(160), scale_widht(360), scale_height(4)), circle2);
			text_style.fontSize = scale_widht(40);
			text_style.normal.textColor = Color.green;
			// Returns to the results screen, because OnGUI shows results again once submit_result
			// is false.
			if (GUI.Button (new Rect (Screen.width/2-scale_widht(50), Screen.height/2+scale_height(160), scale_widht(100), scale_height(120)), "Back", text_style)) {
				ApplicationModel.show_result = true;
				submit_result = false;
			}
		}
	}
	/// <summary>
	/// Draws a compact top-3 list in the top-left corner. It issues GUI calls, so it has to be
	/// called during OnGUI. Rows are 35 units apart starting at 40, so the entries sit at 40, 75
	/// and 110.
	/// </summary>
	public void show_top3(){
		GUI.Box (new Rect (scale_widht(5), scale_height(5), scale_widht(240), scale_height(160)), string.Empty);

		GUI.Box (new Rect (scale_widht(5), scale_height(5), scale_widht(240), scale_height(160)), string.Empty);

		align_left.normal.textColor = Color.white;
		text_style.fontSize = scale_widht(22);
		text_style.normal.textColor = Color.white;

		List <dreamloLeaderBoard.Score>topscores =  LD.ToListHighToLow();
		int max_list = 3;
		GUI.Box (new Rect (scale_widht(100), scale_height(18), scale_widht(40), scale_height(10)), "TOP 3:", text_style);

		int number_index = 0;
		// Before scores load, only the "TOP 3:" title is drawn.
		if (topscores != null) {
			foreach (dreamloLeaderBoard.Score currentScore in topscores) {
				number_index++;
				align_left.normal.textColor = Color.white;
				align_right.normal.textColor = Color.white;
				text_style.normal.textColor = Color.white;
				align_right.fontSize = scale_widht(22);
				align_left.fontSize = scale_widht(22);
				string name = currentScore.playerName.Replace ("+", " ");
				text_style.fontSize = scale_widht(22);

				align_left.normal.textColor = Color.yellow;
				GUI.Box (new Rect (scale_widht(15), scale_height(40) + scale_height((number_index - 1) * 35), scale_widht(200), scale_height(30)), number_index + string.Empty, align_left);
				align_left.normal.textColor = Color.white;
				GUI.Box (new Rect (scale_widht(30), scale_height(40) + scale_height((number_index - 1) * 35), scale_widht(200), scale_height(30)), name, align_left);
				GUI.Box (new Rect (scale_widht(30), scale_height(40) + scale_height((number_index - 1) * 35), scale_widht(200), scale_height(30)), currentScore.score.ToString (), align_right);

				if (number_index >= max_list) {
					break;
				}
			}
		}
	}

	void show_results()
	{
		// The distance is multiplied by 0.001 and shown with two decimals, so 12340 is displayed
		// as "12.34km".
		float distance_covered = gameObject.GetComponent<game_controller> ().distance_covered*0.001f;
		int score = (int)gameObject.GetComponent<game_controller> ().score;
		int close = (int)gameObject.GetComponent<game_controller> ().close_overtake;

		// One-direction roads have no oncoming lane, so this row shows "-" there; otherwise the
		// truncated total is shown with a dollar sign.
		string opposite_line = "-";
		if (!ApplicationModel.isOneDirection) {
			opposite_line = "$" + (int)gameObject.GetComponent<game_controller> ().distance_opposite_line_overall;
		}

		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(540)/2, Screen.height/2-scale_height(600)/2, scale_widht(540), scale_height(600)), circle_white_edge);
		text_style.fontSize = scale_widht(47);
		text_style.normal.textColor = Color.green;
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(90), Screen.height/2-scale_height(250), scale_widht(180), scale_height(80)), rect_whit_edge);
		// Outside a race the top slot is a Replay button; in a race it shows the finishing place
		// (#1 on a win, #2 in red otherwise).
		if (!ApplicationModel.isRacing) 
		{
			if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(270), scale_widht(200),scale_height(120)), "Replay", text_style)) 
			{
				score = 0;
				// Replay is handed to game_controller through loading_index 2 and
				// ApplicationModel.replay; clearing show_result closes this screen.
				gameObject.GetComponent<game_controller> ().loading_index = 2;
				ApplicationModel.replay = true;
				ApplicationModel.show_result = false;
			}
		} 
		else 
		{
			if (ApplicationModel.isWin) 
			{
				GUI.Box (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(270), scale_widht(200),scale_height(120)),"#1", text_style);
			} 
			else 
			{
				text_style.normal.textColor = Color.red;
				GUI.Box (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(270), scale_widht(200),scale_height(120)), "#2", text_style);
			}
			text_style.normal.textColor = Color.green;
		}
		align_left.normal.textColor = Color.white;
		align_right.normal.textColor = Color.white;
		text_style.normal.textColor = Color.white;
		align_right.fontSize = scale_widht(28);
		align_left.fontSize = scale_widht(28);
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(360)/2, Screen.height/2-scale_height(130), scale_widht(360), scale_height(4)), circle2);
		text_style.fontSize = scale_widht(28);
		GUI.Box (new Rect (Screen.width/2-scale_widht(174), Screen.height/2-scale_height(140), scale_widht(200), scale_height(120)), "Distance Covered:", align_left);
		GUI.Box (new Rect (Screen.width/2-scale_widht(10), Screen.height/2-scale_height(140), scale_widht(200), scale_height(120)), string.Empty+distance_covered.ToString("f2")+"km", align_right);
		GUI.Box (new Rect (Screen.width/2-scale_widht(174), Screen.height/2-scale_height(80), scale_widht(200), scale_height(120)), "Close Overtakes:", align_left);
		align_right.normal.textColor = Color.green;
		GUI.Box (new Rect (Screen.width/2-scale_widht(10), Screen.height/2-scale_height(80), scale_widht(200), scale_height(120)), "$"+close, align_right);
		align_right.normal.textColor = Color.white;
		if (!ApplicationModel.isRacing) 
		{
			GUI.Box (new Rect (Screen.width/2-scale_widht(174), Screen.height/2-scale_height(20), scale_widht(200), scale_height(120)), "Opposite line:", align_left);
			align_right.normal.textColor = Color.green;
			GUI.Box (new Rect (Screen.width/2-scale_widht(10), Screen.height/2-scale_height(20), scale_widht(200), scale_height(120)), string.Empty+opposite_line, align_right);
		} 
		else 
		{
			if (ApplicationModel.isWin) {
				// In a race, the third row reuses opposite_line to show
				// game_controller.winner_point on a win, or "-" on a loss.
				opposite_line = "$" + (int)gameObject.GetComponent<game_controller> ().winner_point;
			} else {
				opposite_line = "-";
			}

			GUI.Box (new Rect (Screen.width/2-scale_widht(174), Screen.height/2-scale_height(20), scale_widht(200), scale_height(120)), "#1 place:", align_left);
			align_right.normal.textColor = Color.green;
			GUI.Box (new Rect (Screen.width/2-scale_widht(10), Screen.height/2-scale_height(20), scale_widht(200), scale_height(120)), opposite_line, align_right);	
		}
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(380)/2, Screen.height/2+scale_height(70), scale_widht(380), scale_height(4)), circle2);
		align_right.normal.textColor = Color.green;
		GUI.Box (new Rect (Screen.width/2-scale_widht(10), Screen.height/2+scale_height(40), scale_widht(200), scale_height(120)), "+$"+score, align_right);

		text_style.normal.textColor = Color.yellow;
		text_style.fontSize = scale_widht(32);
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(110), Screen.height/2+scale_height(130), scale_widht(220), scale_height(120)), rect_whit_edge);
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(110), Screen.height/2+scale_height(130), scale_widht(220),scale_height(120)), "Submit Best:\n"+ApplicationModel.best, text_style)) 
		{
			// no_name tells submision whether to show the name form or post at once; resetting
			// submitted lets a new post happen.
			if (playerName.Equals (string.Empty)) {
				no_name = true;
			} else {
				no_name = false;
			}
			submit_result = true;
			submitted = false;
			ApplicationModel.show_result = false;
		}
		text_style.fontSize = scale_widht(35);
		text_style.normal.textColor = Color.white;
		GUI.DrawTexture (new Rect (scale_widht(110), Screen.height-scale_height(135), scale_widht(200),scale_height(80)), rect_whit_edge);
		if (GUI.Button (new Rect (scale_widht(110), Screen.height-scale_height(135), scale_widht(200),scale_height(80)), "Main Menu", text_style)) 
		{
			// The game may be paused with timeScale 0, so the scale is restored before
			// game_controller opens the menu.
			Time.timeScale = 1;
			score = 0;
			gameObject.GetComponent<game_controller> ().input_button ("open_menu");
			ApplicationModel.show_result = false;
			gameObject.GetComponent<game_controller> ().loading_index = 2;
		}
		text_style.normal.textColor = Color.green;
		GUI.DrawTexture (new Rect (scale_widht(110), Screen.height-scale_height(240), scale_widht(200),scale_height(80)), rect_whit_edge);
		if (GUI.Button (new Rect (scale_widht(110), Screen.height-scale_height(240), scale_widht(200),scale_height(80)), "Replay", text_style)) 
		{
			score = 0;
			gameObject.GetComponent<game_controller> ().loading_index = 2;
			ApplicationModel.replay = true;
			ApplicationModel.show_result = false;
		}
		text_style.normal.textColor = Color.white;
		GUI.DrawTexture (new Rect (Screen.width-scale_widht(240), Screen.height-scale_height(135), scale_widht(170),scale_height(80)), rect_whit_edge);
		if (GUI.Button (new Rect (Screen.width-scale_widht(240), Screen.height-scale_height(135), scale_widht(170),scale_height(80)), "Settings", text_style)) 
		{
			// show_result stays true, so the results screen comes back after the settings panel
			// closes.
			ApplicationModel.show_s = true;
		}
	}

	void show_setting()
	{
		// offset is negative, so subtracting it moves every row of this panel down by 20 reference
		// units.
		int offset = -scale_height (20);
		text_style.fontSize = scale_widht(30);
		text_style.normal.textColor = Color.white;
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(500)/2, Screen.height/2-scale_height(600)/2, scale_widht(500), scale_height(600)), circle);
		// An index outside 1 to 3 matches no branch and keeps the previous label.
		if (quality_set_index == 1) {
			quality_name = "Low";
		} 
		if (quality_set_index == 2) {
			quality_name = "Normal";
		} 
		if (quality_set_index == 3) {
			quality_name = "High";
		}
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(300)-offset, scale_widht(200),scale_height(120)), "Quality: " + quality_name, text_style)) 
		{
			// Cycles 1 → 2 → 3 → 1; the button never selects 0.
			quality_set_index++;
			if (quality_set_index >= 4) {
				quality_set_index = 1;
			}
		}
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(310)/2, Screen.height/2-scale_height(205)-offset, scale_widht(310), scale_height(4)), circle2);

		GUIStyle scrollbar_style = style.horizontalScrollbar;
		GUI.Box (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(230)-offset, scale_widht(200),scale_height(120)), "View Distance: " + (int)(vSbarValue), text_style);
		// With a thumb size of 15 between 135 and 220, the value stays within 135 to 205. The
		// camera follows the bar immediately, but the value is saved only when OK is pressed.
		vSbarValue = GUI.HorizontalScrollbar (new Rect (Screen.width/2-scale_widht(120), Screen.height/2-scale_height(135)-offset, scale_widht(240), scale_height(30)), vSbarValue, 15.0f, 135f, 220f,scrollbar_style);
		gameObject.GetComponent<Camera> ().farClipPlane = vSbarValue;

		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(450)/2, Screen.height/2-scale_height(100)-offset, scale_widht(450), scale_height(4)), circle2);

		if (steering_set_index == 0) {
			steering_type = " TOUCH";
		} 
		if (steering_set_index == 1) {
			steering_type = "WHEEL";
		} 
		if (steering_set_index == 2) {
			steering_type = "TILT";
		}
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(120)-offset, scale_widht(200),scale_height(120)), "Steering: " + steering_type, text_style)) 
		{
			// Cycles 0 → 1 → 2 → 0 (TOUCH, WHEEL, TILT).
			steering_set_index++;
			if (steering_set_index == 3) {
				steering_set_index = 0;
			}
		}
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(470)/2, Screen.height/2-scale_height(20)-offset, scale_widht(470), scale_height(4)), circle2);
		if (acc_set_index == 0) {
			acc_type = "MANUAL";
		} 
		if (acc_set_index == 1) {
			acc_type = "AUTO";
		} 
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(35)-offset, scale_widht(200),scale_height(120)), "Acceleration: " + acc_type, text_style)) 
		{
			acc_set_index++;
			if (acc_set_index == 2) {
				acc_set_index = 0;
			}
			// The brake-area flag changes as soon as the button is clicked, while acc_set_index is
			// saved only on OK.
			if (acc_set_index == 1) {
				ApplicationModel.show_rect_for_brake = true;
			} else {
				ApplicationModel.show_rect_for_brake = false;
			}
		}
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(480)/2, Screen.height/2+scale_height(70)-offset, scale_widht(480), scale_height(4)), circle2);
		if (isLeft_Handed == 1) {
			trffic_type = "Left-Hand Traffic";
		} else {
			trffic_type = "Right-Hand Traffic";
		}
		// On level 1 the traffic side is locked: the button is greyed out and clicks on it are
		// ignored.
		if (ApplicationModel.level == 1) {
			text_style.normal.textColor = Color.gray;
		}
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2+scale_height(50)-offset, scale_widht(200),scale_height(120)), trffic_type, text_style)) 
		{
			if (ApplicationModel.level != 1) {
				if (isLeft_Handed == 0) {
					isLeft_Handed = 1;
				} else {
					isLeft_Handed = 0;
				}
			}
		}
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(400)/2, Screen.height/2+scale_height(150)-offset, scale_widht(400), scale_height(4)), circle2);
		text_style.normal.textColor = Color.green;
		text_style.fontSize = scale_widht(36);
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2+scale_height(160)-offset, scale_widht(200),scale_height(120)), "OK", text_style)) 
		{
			// OK applies the quality level and saves all five preferences. The material choice
			// here differs from Start: only index 1 gets set_mobile_mat. Index 2 goes to
			// set_standart_mat, which keeps the emissive shaders for it but turns the FlareLayer
			// on.
			QualitySettings.SetQualityLevel (quality_set_index, true);
			PlayerPrefs.SetInt ("Range", (int)(vSbarValue));
			PlayerPrefs.SetInt ("Steering", steering_set_index);
			PlayerPrefs.SetInt ("Left_traffic", isLeft_Handed);
			PlayerPrefs.SetInt ("Acceleration", acc_set_index);
			if(quality_set_index < 2)
			{
				set_mobile_mat ();
			}
			else 
			{
				set_standart_mat();
			}
		
			PlayerPrefs.SetInt ("Quality", quality_set_index);
			ApplicationModel.steering_mode = steering_set_index;
			ApplicationModel.auto_acc = acc_set_index;
			ApplicationModel.is_left_handed = isLeft_Handed;
		
			if(ApplicationModel.level == 0)
			{
				ApplicationModel.show_s = false;
			}
			// During a level, closing settings goes back to the pause menu, or to the results
			// screen if the car has crashed.
			if(ApplicationModel.level == 1 )
			{
				ApplicationModel.show_s = false;
				if (!ApplicationModel.isCrashed) {
					ApplicationModel.show_pause_menu = true;
				} else {
					ApplicationModel.show_result = true;
				}
			}
		}
	}

	/// <summary>
	/// Only quality above 2 switches both road materials to Standard. Either way the camera's
	/// FlareLayer is enabled. Shader.Find finds only shaders that are included in the build.
	/// </summary>
	void set_standart_mat(){
		if (quality_set_index > 2) {

			road_mat.shader = Shader.Find ("Standard");
			road_mat_desert.shader = Shader.Find ("Standard");

		} else {
			road_mat_desert.shader = Shader.Find("Car/LightsEmmissive");
			road_mat.shader = Shader.Find ("Car/LightsEmmissive");
		}

		gameObject.GetComponent<FlareLayer> ().enabled=true;
	}

	/// <summary>
	/// Puts both road materials on the emissive shader and disables the FlareLayer. The materials
	/// are shared assets, so every renderer using them changes too.
	/// </summary>
	void set_mobile_mat(){

		road_mat_desert.shader = Shader.Find("Car/LightsEmmissive");
		road_mat.shader = Shader.Find ("Car/LightsEmmissive");

		gameObject.GetComponent<FlareLayer> ().enabled=false;
	}

	void show_pause()
	{
		text_style.fontSize = scale_widht(44);
		text_style.normal.textColor = Color.green;
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(470)/2, Screen.height/2-scale_height(600)/2, scale_widht(470), scale_height(600)), circle);
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(250), scale_widht(200),scale_height(120)), "RESUME", text_style)) 
		{
			// Resume goes through game_controller.input_button before the pause panel is hidden.
			gameObject.GetComponent<game_controller> ().input_button ("continiue");
			ApplicationModel.show_pause_menu = false;
		}
		text_style.normal.textColor = Color.white;
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(420)/2, Screen.height/2-scale_height(130), scale_widht(420), scale_height(4)), circle2);
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(140), scale_widht(200),scale_height(120)), "Replay", text_style)) 
		{
			ApplicationModel.replay = true;
			ApplicationModel.show_pause_menu = false;
		}
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(460)/2, Screen.height/2-scale_height(30), scale_widht(460), scale_height(4)), circle2);
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2-scale_height(35), scale_widht(200),scale_height(120)), "Settings", text_style)) 
		{
			ApplicationModel.show_s = true;
			ApplicationModel.show_pause_menu = false;
		}
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(450)/2, Screen.height/2+scale_height(70), scale_widht(450), scale_height(4)), circle2);
		if (GUI.Button (new Rect (Screen.width/2-scale_widht(100), Screen.height/2+scale_height(70), scale_widht(200),scale_height(120)), "Main Menu", text_style)) 
		{
			// Main Menu clears the fade overlay, restores the time scale and hands off to
			// game_controller with loading_index 4.
			gameObject.GetComponent<game_controller> ().fading.color = Color.clear;
			gameObject.GetComponent<game_controller> ().stop_fading = false;
			Time.timeScale = 1;
			gameObject.GetComponent<game_controller> ().loading_index = 4;
		}
		// text_style is shared by every panel, so its colour and size stay set for whatever is
		// drawn next in this pass.
		text_style.normal.textColor = Color.green;
		text_style.fontSize = scale_widht(32);
	}

	void show_money_overAll()
	{
		// The counter is hidden while loading_index is 1. Otherwise money and best are read from
		// preferences again on each GUI event, which overwrites the ApplicationModel values.
		if (gameObject.GetComponent<game_controller> ().loading_index != 1) {
			ApplicationModel.money = PlayerPrefs.GetInt ("money");
			text_style.normal.textColor = Color.green;
			text_style.fontSize =  scale_widht(30);
			ApplicationModel.best = PlayerPrefs.GetInt ("best");
			GUI.Box (new Rect (Screen.width-scale_widht(145), scale_height(5), scale_widht(140), scale_height(60)), string.Empty);

			GUI.Box (new Rect (Screen.width-scale_widht(145), scale_height(5), scale_widht(140), scale_height(60)), string.Empty);
			GUI.Box (new Rect (Screen.width-scale_widht(145), scale_height(5), scale_widht(140), scale_height(60)), "$ " + ApplicationModel.money, text_style);
		}
	}



	/// <summary>
	/// Draws four stat bars for ApplicationModel.car and has to be called during OnGUI. Each bar is
	/// scaled so that a full bar equals width: power out of 1000, (max_speed - 40) out of 270,
	/// steering out of 100, and (front grip - 0.6) * width / 5. For example, with width 100 and
	/// maxPower 500, powerbar is 50 and is drawn 100 units long against a 200-unit background. A
	/// max_speed of 310 gives speed = 270 * 100 / 270 = 100, a full bar. Integer division truncates
	/// each result.
	/// </summary>
	public void show_bars()
	{
		GameObject car = ApplicationModel.car;

		int horse_power = (int)car.GetComponent<Drivetrain> ().maxPower;

		int car_speed = car.GetComponent<spcification> ().max_speed-40;
		int car_steering = car.GetComponent<spcification> ().steering;
		float car_brake  = car.GetComponent<Axles> ().frontAxle.forwardGripFactor - 0.6f;

		int powerbar = horse_power *width/1000;
		int speed = car_speed*width/270;
		int steering = car_steering*width/100;
		int breaking = (int)(car_brake*width)/5;


		int out_width = powerbar;
		GUI.Box(new Rect(Screen.width/2-scale_widht(280+width3), Screen.height-scale_height(height+10), scale_widht(width*2+180), scale_height(135)), string.Empty);
		GUI.Box(new Rect(Screen.width/2-scale_widht(280+width3), Screen.height-scale_height(height+10), scale_widht(width*2+180), scale_height(135)), string.Empty);

		// Rows are 32 units apart and step down the screen from height; width3 shifts the whole
		// block sideways.
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(width-30+width3), Screen.height-scale_height(height), scale_widht(width*2), scale_height(20)), rectangle);
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(width-30+width3), Screen.height-scale_height(height),scale_widht( powerbar*2), scale_height(20)), bar);
		text_style.fontSize = scale_widht(23);
		text_style.normal.textColor = Color.yellow;
		GUI.Box (new Rect (Screen.width/2-scale_widht(width+90+width3), Screen.height-scale_height(height), scale_widht(70), scale_height(20)), "Horse Power", text_style);

		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(width-30+width3), Screen.height-scale_height(height-32), scale_widht(width*2), scale_height(20)), rectangle);
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(width-30+width3), Screen.height-scale_height(height-32), scale_widht(speed *2), scale_height(20)), bar);
		text_style.fontSize = scale_widht(23);
		text_style.normal.textColor = Color.yellow;
		GUI.Box (new Rect (Screen.width/2-scale_widht(width+90+width3), Screen.height-scale_height(height-32), scale_widht(70), scale_height(20)), "Max Speed", text_style);

		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(width-30+width3), Screen.height-scale_height(height-64), scale_widht(width*2), scale_height(20)), rectangle);
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(width-30+width3), Screen.height-scale_height(height-64), scale_widht(steering *2), scale_height(20)), bar);
		text_style.fontSize = scale_widht(23);
		text_style.normal.textColor = Color.yellow;
		GUI.Box (new Rect (Screen.width/2-scale_widht(width+90+width3), Screen.height-scale_height(height-64), scale_widht(70), scale_height(20)), "Steering", text_style);

		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(width-30+width3), Screen.height-scale_height(height-96), scale_widht(width*2), scale_height(20)), rectangle);
		GUI.DrawTexture (new Rect (Screen.width/2-scale_widht(width-30+width3), Screen.height-scale_height(height-96), scale_widht(breaking *2), scale_height(20)), bar);
		text_style.fontSize = scale_widht(23);
		text_style.normal.textColor = Color.yellow;
		GUI.Box (new Rect (Screen.width/2-scale_widht(width+90+width3), Screen.height-scale_height(height-96), scale_widht(70), scale_height(20)), "Braking", text_style);
	}

	/// <summary>
	/// Converts a width from the 1366x730 reference layout to screen pixels. The product is divided
	/// as an integer, so the result is truncated. For example, on a 1920-wide screen 540 becomes
	/// 1920*540/1366 = 759.
	/// </summary>
	int scale_widht(int input)
	{
		return Screen.width*input/1366;
	}

	/// <summary>
	/// Same conversion as scale_widht, using the 730-unit reference height; for example, 600 on a
	/// 1080-tall screen becomes 1080*600/730 = 887.
	/// </summary>
	int scale_height(int input){
		return Screen.height*input/730;
	}
}
