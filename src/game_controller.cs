/*
 * Runs the game's scene from one MonoBehaviour. Start records where every road piece sits. Update
 * handles play while ApplicationModel.level is 1, and the car showroom otherwise. OnGUI draws the
 * screens and steps a loading_index state machine that fades between them. State is shared through
 * ApplicationModel statics such as level, part_mode, isRacing and isCrashed, so a choice made on
 * one screen is read by later frames of the others. The road is extended by update_position, which
 * moves pieces forward in 500-unit steps whenever the static next_part flag is set. A crash leads
 * to the result fade, which adds the score to PlayerPrefs, and input_button routes the menu
 * buttons back into these states.
 */
using UnityEngine;

public class game_controller : MonoBehaviour {
	public AudioClip horn_sound_clip;
	public AudioClip overtake_sound_clip;
	AudioSource engineThrottleSource;
	public AudioSource horn_sound_source;
	public AudioSource overtake_sound;
	public Transform prefab;
	/// <summary>
	/// Multiplier for the z of the next road piece in update_position (z = i*500 + z_offset).
	/// Start, replay, inicialize and open_main_menu all reset it to 1.
	/// </summary>
	int i;
	//* not in use right now
	int random;
	int[] randoms; 
	/// <summary>
	/// Saved start layout of each piece list, filled in Start. replay, inicialize and
	/// open_main_menu copy these back to put the road at its starting place.
	/// </summary>
	public Vector3[] part_positions1;
 	public Vector3[] part_positions2;
	public Vector3[] part_positions3;
	public Vector3[] All_part_positions;
	int i3;
	/// <summary>
	/// Index of the next piece to move inside the active list. update_position wraps it when it
	/// reaches the list length, and each reset sets it back to 2.
	/// </summary>
	int curretn_part;
	public GameObject[] parts1;
	public GameObject[] parts2;
	public GameObject[] parts3;
	public GameObject[] allParts;

	/// <summary>
	/// Object kept at the z of the most recently placed piece. Its start position is restored on
	/// every reset.
	/// </summary>
	public GameObject triger;
	public GameObject part;

	public Vector3 triger_initicial_pos;
	public Vector3 car_initicial_pos;
	public float distance_road;
	public float for_triger;
	public Vector3 inicial_position_car;
	public GameObject car;
	public float distance_covered;

	public GameObject GUIS;
	public GameObject next_prev;
	public GameObject start_button;
	public GameObject pause_button;
	public GameObject menu_button;
	public GameObject result_button;
	public GameObject destroyer;
	public GameObject destroyer2;
	public GameObject horn_button;

	/// <summary>
	/// Requests set by input_button ("next" and "previous") and consumed once by Next_prev_car.
	/// </summary>
	public bool next_car=false;
	public bool prev_car=false;
	public bool start_timer_change_camera=false;
	public float timer_value=0;


	public bool update_target=false;
	Vector3 next_part_position;

	public int current_car_number=0; 
	
	/// <summary>
	/// Static so other scripts can request the next road piece; update_position clears it after
	/// moving one piece.
	/// </summary>
	public static bool next_part=false;
	public GameObject toFollow; 
	public GUITexture gas;
	public GUITexture brake;
	public GUITexture left;
	public GUITexture right;
	public Texture rect_white_round_edge;
	public GUITexture horn_texture;
	public GUITexture fading;
	public bool loading=false;
	public GUIStyle loading_style;

	public bool loading2=false;
	public GameObject previ_car;
	Vector3 position_disabled_Car;
	public float delay=0;
	/// <summary>
	/// Baselines for scoring. distance_covered1 marks the distance already scored for speed, and
	/// distance_covered2 marks where the current opposite-lane stretch began.
	/// </summary>
	public float distance_covered1,distance_covered2;
	
	BoxCollider m_Collider;
	bool open_menu=false;
	bool pause_game=false;
	float time_flashing;
	public GameObject light_car;
	public static bool start_time_to_delay=false;
	public GameObject colider;
	public float x_size=0;
	/// <summary>
	/// Latches for the right and left close-pass checks, so one pass is counted once until both
	/// probes on that side are clear again.
	/// </summary>
	bool isTouching=false;
	bool isTouching2=false;
	/// <summary>
	/// Bonus from close passes, raised by 20 each time; it is added to score when the result is
	/// shown.
	/// </summary>
	public float close_overtake=0;
	public GameObject text_3d;
	public float absVelo=0;
	public float score1,score2,score3,score4;
	public float speed5_score;
	public int speed_level=0;
	/// <summary>
	/// When true, the next frame spent in the opposite lane records a fresh distance_covered2
	/// baseline.
	/// </summary>
	bool update_speed_type=false;
	float temp_covered_distance=0.0f;
	int prev_speed=0;
	/// <summary>
	/// Written by Update_positions with the car position and later read by On_playing for its x, so
	/// it carries state between the two methods.
	/// </summary>
	Vector3 temp;
	public GameObject[] car_to_show_number;
	
	//* audio
	public AudioClip engineThrottle; 
	public AudioClip engineNoThrottle; 
	public AudioClip crashLowSpeed; 
	public AudioClip crashHiSpeed; 
	public Texture circle;
	public Texture circle_white_edge;
	public Texture one_way_texture,two_way_texture;
	public Texture circle2;
	public Texture buy_texture;
	public Texture rect;
	public Texture rectamge_color_edge;
	public Texture rect_menu_rounded;
	public Texture circle_color_edge;
	public Texture circle_to_paint;
	public Texture highway_mode;
	public Texture city_mode;
	public Texture desert_mode;
	public Texture racing;
	public GameObject text_3d_2;
	public GameObject text_3d_speed_identity;
	public Texture2D steeringWheelTexture;
	//* new added
	public GameObject left_gui;
	public GameObject right_gui;
	public Skidmarks skidmarks;
	public GameObject throtle_button;
	public bool inicilized=false;
	public float score=0;
	/// <summary>
	/// Screen state read by OnGUI: 0 no overlay, 1 fade to black and initialise, 2 fade in, 3
	/// result, 4 to main menu, 5 traffic-mode picker, 6 location picker.
	/// </summary>
	public int loading_index=0;
	bool preBuy=false;
	/// <summary>
	/// Running total of the 50-unit backward shifts made in the showroom. update_position adds it,
	/// so new pieces line up with pieces that have already been shifted.
	/// </summary>
	float z_offset=0;


	traffic_car traffic;
	float time_for_fade=0;
	public bool  stop_fading=false;
	public bool isIniticialized=false;
	Skidmarks skidclone;
	public Texture[] textures_diff_color;
	/// <summary>
	/// Guards the one-time banking of the score on the result screen.
	/// </summary>
	bool update_result=false;
	public int offset_horizantal=0;

	public AudioSource throtle;
	public AudioSource no_throtle;
	public GameObject horn_parent;
	public int variable_height=0;
	public int current_speed_level=0;
	public float distance_opposite_line=0.0f;
	public bool is_in_opposite=false;
	public bool is_in_opposite_prev=false;
	public float distance_opposite_line_overall=0.0f;
	public float winner_point=0.0f;
	float overtake_number_position=0.0f;
	public GUITexture slow_down,slow_butt;
	bool not_enough_money=false;
	/// <summary>
	/// Counts runs between two settings of a static show flag; it is raised on replay and checked
	/// on the result screen.
	/// </summary>
	int app_show_counter=0;
	bool watch;
	public int temp_x=0,temp_y=0;
	public bool isLookingCar=false;
	public GameObject sun;
	public Skidmarks prev_skidka;

	/// <summary>
	/// Pixel sizes computed once in Start from the reference layout, so later changes to the screen
	/// size are not reflected.
	/// </summary>
	int h15,h50,h110,h25,h90,h40,h170,h230,h235,h275,h120,h330,h345,h400;
	int w36,w32,w130,w140,w28,w60,w24;
	public float time_out;
	public GameObject racing_car;
	public bool bool_for_go;
	public float time_for_go;
	/// <summary>
	/// Race countdown in seconds; OnGUI only runs start_counter while this is above zero.
	/// </summary>
	public float timeLeft;
	public GUIStyle style5;
	public int i_c;
	public int t1,t2,t3,t4,t5,t6,t7,t8,t9,t10,t11,t12;
	GameObject start_part;
	GameObject finish_part;
	GameObject plane;

	/// <summary>
	/// Caches scaled sizes and records the layout of every road piece. It then passes the shared
	/// control textures to traffic_car and prepares the first showroom car and its sounds.
	/// </summary>
	void Start () {
		// Each value is computed once here with the integer rounding of scale_height and
		// scale_widht.
		h15=scale_height(15);
		h50=scale_height(50);
		h110=scale_height(110);
		h25=scale_height(25);
		h90=scale_height(90);
		h40=scale_height(40);
		h170=scale_height(170);
		h230=scale_height(230);
		h235=scale_height(235);
		h275=scale_height(275);
		h120=scale_height(120);
		h330=scale_height(330);
		h345=scale_height(345);
		h400=scale_height(400);
		w36=scale_widht(36);
		w32=scale_widht(32);
		w130=scale_widht(130);
		w140=scale_widht(140);
		w28=scale_widht(28);
		w60=scale_widht(60);
		w24=scale_widht(24);

		Application.targetFrameRate=60;
		QualitySettings.vSyncCount=0;
		app_show_counter=2;
		// The selected piece starts as the first allParts entry, before update_position begins
		// replacing it.
		part=allParts[0];
		inicilized=false;
		current_car_number=0;
		// car has to be set before any CreateAudioSource call below, because each new source is
		// parented to the current car.
		car=car_to_show_number[current_car_number];
		ApplicationModel.isCrashed=false;
		triger_initicial_pos=this.triger.transform.position;
		All_part_positions=new Vector3[allParts.Length];
		
		// Each list keeps x and y from the scene but rebuilds z from its order: entry k gets
		// z=(k-1)*500. With three pieces, they sit at -500, 0 and 500.
		int temp_3=-1;	
		foreach (GameObject parts in allParts) {
			Vector3 temp_a=parts.transform.position;
			temp_a.z=temp_3*500;
			All_part_positions[temp_3+1]=temp_a;
			temp_3++;
		}
		part_positions1=new Vector3[parts1.Length];
		temp_3=-1;	
		foreach (GameObject parts in parts1) {
			Vector3 temp_a=parts.transform.position;
			temp_a.z=temp_3*500;
			part_positions1[temp_3+1]=temp_a;
			temp_3++;
		}
		part_positions2=new Vector3[parts2.Length];
		temp_3=-1;	
		foreach (GameObject parts in parts2) {
			Vector3 temp_a=parts.transform.position;
			temp_a.z=temp_3*500;
			part_positions2[temp_3+1]=temp_a;
			temp_3++;
		}
		part_positions3=new Vector3[parts3.Length];
		temp_3=-1;	
		foreach (GameObject parts in parts3) {
			Vector3 temp_a=parts.transform.position;
			temp_a.z=temp_3*500;
			part_positions3[temp_3+1]=temp_a;
			temp_3++;
		}
		// The desert pieces are only measured here. inicialize loads fresh copies from Resources
		// when part_mode is 3.
		Destroy(parts3[0]);
		Destroy(parts3[1]);
		Destroy(parts3[2]);

		// traffic_car receives the control textures through static fields, so every traffic_car
		// sees the same ones.
		traffic_car.gas=gas;
		traffic_car.brake=brake;
		traffic_car.toFollow=toFollow;
		traffic_car.left=left;
		traffic_car.right=right;
		traffic_car.horn_texture=horn_texture;

		// The showroom car is placed at z=-200, and that spot becomes the origin of
		// distance_covered.
		car.transform.position=new Vector3(0,0.5f,-200);
		car_initicial_pos=car.transform.position;
		car.transform.eulerAngles=Vector3.zero;
		engineThrottle=car.GetComponent<spcification>().engineThrottle;
		AudioClip no_engineThrottle=car.GetComponent<spcification>().no_engineThrottle;
		// Looping engine sources are created at volume 0 and playing. Next_prev_car sets their
		// volume and pitch from the drivetrain each menu frame.
		throtle=CreateAudioSource(engineThrottle, true, true, Vector3.zero);
		no_throtle=	CreateAudioSource(no_engineThrottle, true, true, Vector3.zero);
		ApplicationModel.car=car;

		// Horn and overtake sources are created stopped and without looping; CreateAudioSource
		// moves them under horn_parent.
		horn_sound_source=CreateAudioSource(horn_sound_clip, false, false, Vector3.zero);
		overtake_sound=CreateAudioSource(overtake_sound_clip, false, false, Vector3.zero);
		overtake_sound.volume=0.9f; 

		inicial_position_car=car.transform.position;
		next_part_position=allParts[0].transform.position;
		// These are the starting values that every reset restores. The first update_position call
		// moves entry 2 of the active list to z=500.
		curretn_part=2;
		i=1;
		car_to_show_number[current_car_number].transform.GetComponent<CarDynamics>().SetController("mobile");
		
	}
	/// <summary>
	/// traffic is fetched here so it is set before any Update or GUI call uses it.
	/// </summary>
	void Awake(){
		traffic=this.GetComponent<traffic_car>();
	}

	/// <summary>
	/// Runs after every Update of the frame, so a next_part flag raised earlier in the frame moves
	/// a piece in this same frame.
	/// </summary>
	void LateUpdate () {
		update_position();
		// inicilized is only reset in Start, so this path calls inicialize once per scene load.
		if(ApplicationModel.loading && inicilized==false){
			inicialize();
			un_mute();
			inicilized=true; 
		}
	}
	/// <summary>
	/// Restarts a run in place without reloading. It zeroes every score counter and hides the
	/// overtake text. It returns the active pieces, car and triger to their start, resets the
	/// menus, time scale and sound, and in racing mode puts the rival back in its lane. On_playing
	/// calls it when ApplicationModel.replay is set, after switching loading_index to 2 so the
	/// screen fades back in.
	/// </summary>
	void replay(){
		bool_for_go=false;
		timeLeft=3;
		app_show_counter++;
		appodeal_show.hide_banner=true;
		score=0;
		distance_covered1=0;
		distance_covered=0;
		distance_covered2=0;
		distance_opposite_line_overall=0;
		winner_point=0;
		close_overtake=0;
		// The floating overtake number is moved far behind the start, to z=-1000, rather than
		// deactivated.
		Vector3 temp=text_3d.transform.position;
		temp.z=-1000;
		text_3d.transform.position=temp;
		// index is shared by the three blocks. Only the block for the current part_mode runs, so
		// it counts from zero there.
		int index=0;
		if(ApplicationModel.part_mode==0){
			foreach(GameObject parts in parts1){
				parts.transform.position=part_positions1[index];
				index++;
			}
		}
		if(ApplicationModel.part_mode==1){
			foreach(GameObject parts in parts2){
				parts.transform.position=part_positions2[index];
				index++;
			}
		}
		if(ApplicationModel.part_mode==3){
			foreach(GameObject parts in parts3){
				parts.transform.position=part_positions3[index];
				index++;
			}
		}
		// Only z is forced back to -200; x and y stay as stored in inicial_position_car.
		inicial_position_car.z=-200;
		car.transform.position=inicial_position_car;
		this.triger.transform.position= triger_initicial_pos;
		pause_button.GetComponent<CircularMenu>().ShowMenu(false);
		menu_button.GetComponent<CircularMenu>().HideMenu(false);
		result_button.GetComponent<CircularMenu>().HideMenu(false);
		car.GetComponent<Rigidbody>().velocity=Vector3.zero;
		car.GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
		car.transform.eulerAngles=Vector3.zero;
		// The result screen sets timeScale to 0; restoring 1 restarts physics and Time.deltaTime.
		Time.timeScale=1;
		un_mute();
		curretn_part=2;
		i=1;
		// The rival goes back to x=-3.64, z=-200 and row 3, the same start that Set_racing_Car
		// uses.
		if(ApplicationModel.isRacing==true){
			Vector3 temp1=inicial_position_car;
			temp1.x=-3.64f;
			temp1.z=-200;
			racing_car.GetComponent<racing_controller>().current_row=3;
			racing_car.transform.position=temp1;
			racing_car.transform.eulerAngles=Vector3.zero;
			racing_car.GetComponent<Drivetrain>().gear=2;
			racing_car.GetComponent<Drivetrain>().automatic=true;
			racing_car.GetComponent<Rigidbody>().velocity=Vector3.zero;
			ApplicationModel.isRacing_car_finished=false;
			ApplicationModel.isWin=false;
		}
		// traffic_car resets its own traffic, which keeps traffic in step with the restarted road.
		traffic.replay();
		ApplicationModel.isCrashed=false;
		car.GetComponent<Drivetrain>().gear=2;
	}
	/// <summary>
	/// Builds a playable run for the chosen car. It sets up the car's controller, textures, grip,
	/// skidmarks, front light, driver camera and sounds, and spawns the rival when racing. It keeps
	/// only the road pieces of the chosen part_mode and returns the car, triger and counters to the
	/// start. LateUpdate calls it when ApplicationModel.loading is set, and OnGUI calls it once the
	/// loading fade is dark enough. isIniticialized limits the OnGUI path to one call until
	/// open_main_menu clears it.
	/// </summary>
	void inicialize(){
		// Starting at 4 leaves half a second with no digit, because start_counter only shows '3'
		// between 3.5 and 3.0.
		timeLeft = 4;
		update_result=true;
		update_speed_type=false;
		distance_opposite_line_overall=0.0f;
		winner_point=0.0f;
		distance_opposite_line=0.0f;		
		loading_style.fontSize=w60;
		GUI.Box(new Rect(0,0,Screen.width,Screen.height), "Loading...",loading_style);

		car=car_to_show_number[current_car_number];
		Debug.Log("inicialized");
		// A level of -1 matches no HUD branch until On_playing sets a real level from the speed.
		speed_level=-1;
		score=0;
		close_overtake=0;
		car.GetComponent<Drivetrain>().gear=2;
		// The bot controller is removed by name, so the car answers only to the player controller
		// set up below.
		Destroy(car.GetComponent("controllerBotCar"));
		Car_setting();
		if(car.GetComponent<SoundController>()){
			car.GetComponent<SoundController>().enable=true;
			car.GetComponent<SoundController>().inicilize_sounds=true;
		}
		// Old children named 'audio' are destroyed, which removes the showroom engine sources from
		// this car.
		foreach (Transform child in car.transform) {
			if(child.name=="audio"){
				Destroy(child.gameObject);
			}
		}
		car.transform.GetComponent<MobileCarController>().enabled=true;
		car.transform.GetComponent<CarDynamics>().SetController("mobile");
		car.GetComponent<MobileCarController>().throttleButton.texture=gas;
		car.GetComponent<MobileCarController>().brakeButton.texture=brake;
		car.GetComponent<MobileCarController>().gearDownButton.texture=slow_down;
		car.GetComponent<MobileCarController>().toFollow=toFollow;
		car.GetComponent<MobileCarController>().left.texture=left;
		car.GetComponent<MobileCarController>().right.texture=right;
		car.GetComponent<MobileCarController>().handbrakeButton.texture=horn_texture;
		car.GetComponent<MobileCarController>().smoothInput=false;
		car.GetComponent<MobileCarController>().steerAssistance=false;
		car.GetComponent<MobileCarController>().steeringWheelTexture=steeringWheelTexture;
		car.GetComponent<Drivetrain>().automatic=true;
		car.GetComponent<Axles>().frontAxle.sidewaysGripFactor=1+(0*current_car_number); 
		car.GetComponent<Axles>().rearAxle.sidewaysGripFactor=1+(0*current_car_number); 
		car.GetComponent<Drivetrain>().autoReverse=false;
		// One Skidmarks instance is created on the first run; prev_skidka keeps it, so later runs
		// reuse it.
		if(!prev_skidka){
			prev_skidka=Instantiate (skidmarks, Vector3.zero, Quaternion.identity) as Skidmarks;
			skidclone=prev_skidka;
		}
		car.transform.GetComponent<CarDynamics>().skidmarks=skidclone;
		ApplicationModel.choosed_car=car;
		ApplicationModel.choosed_Car_number=current_car_number;
		// The light becomes a child of the car near its front. Its z is z_size/2 - 1.2, so a
		// collider 4.4 long puts it 1.0 forward in car space, and x follows the Collider child.
		light_car.transform.parent=car.transform;
		GameObject temp1=car.transform.FindChild("Collider").gameObject;
		float z_size=temp1.GetComponent<Collider>().bounds.size.z;
		x_size=temp1.GetComponent<Collider>().bounds.size.x;
		light_car.transform.localPosition=new Vector3(temp1.transform.localPosition.x,0.3f,z_size/2-1.2f);
		// The controller gets the collider's length and width; x_size is also used by On_playing's
		// side probes.
		car.GetComponent<MobileCarController>().z_collider=z_size;
		car.GetComponent<MobileCarController>().x_pos=x_size;
		engineThrottle=car.GetComponent<spcification>().engineThrottle;
		AudioClip no_engineThrottle=car.GetComponent<spcification>().no_engineThrottle;
		// The driver-view camera sits 0.73 high, or 0.93 for car_number 18 or 20. Its z is
		// z_size/2 - 0.95 forward.
		float y_size=0.73f;
		int car_number=car.GetComponent<spcification>().car_number;
		if(car_number==18 || car_number==20){y_size=0.93f;}

		Vector3 temp_3=new Vector3(0,y_size,z_size/2-0.95f);
		foreach (Transform child in car.gameObject.GetComponentsInChildren<Transform>()) {
			if(child.gameObject.tag=="Fixed_Camera_Driver_View"){
				child.transform.localPosition=temp_3;
			}
		}

		throtle=CreateAudioSource(engineThrottle, true, true, Vector3.zero);
		no_throtle=	CreateAudioSource(no_engineThrottle, true, true, Vector3.zero);
		// Android uses the touch controller; every other platform uses the axis controller.
		if(Application.platform==RuntimePlatform.Android)
			{
				car.GetComponent<CarDynamics>().SetController("mobile");
			}
		else{
			car.GetComponent<CarDynamics>().SetController("axis");
			}

		if(ApplicationModel.isRacing==true)
		{
			Set_racing_Car();
		}
		// With both references cleared, Next_prev_car creates a fresh pair on the current car the
		// next time the showroom runs.
		no_throtle=null;
		throtle=null;
		ApplicationModel.car=car_to_show_number[current_car_number];
		// Each part_mode keeps its own list and destroys other allParts entries. Mode 0 removes
		// entries 0 and 1, which open_main_menu copies into parts2. Mode 1 removes entries 2 to 6,
		// which it copies into parts1. Mode 3 loads part8 to part10 into parts3 and removes
		// entries 0 to 6.
		int index=0;
		if(ApplicationModel.part_mode==0){
			foreach(GameObject parts in parts1){
				parts.transform.position=part_positions1[index];
				index++;
			}
		 	Destroy(allParts[0]);
		 	Destroy(allParts[1]);
		}
		if(ApplicationModel.part_mode==1){
			foreach(GameObject parts in parts2){
				parts.transform.position=part_positions2[index];
				index++;
			}
		 	Destroy(allParts[2]);
		 	Destroy(allParts[3]);
		 	Destroy(allParts[4]);
		 	Destroy(allParts[5]);
		 	Destroy(allParts[6]);
		}
		if(ApplicationModel.part_mode==3){
			parts3[0]=(GameObject)Instantiate(Resources.Load("part8"));
			parts3[1]=(GameObject)Instantiate(Resources.Load("part9"));
			parts3[2]=(GameObject)Instantiate(Resources.Load("part10"));
			foreach(GameObject parts in parts3){
				parts.transform.position=part_positions3[index];
				index++;
			}
			Destroy(allParts[0]);
		 	Destroy(allParts[1]);
		 	Destroy(allParts[2]);
		 	Destroy(allParts[3]);
		 	Destroy(allParts[4]);
		 	Destroy(allParts[5]);
		 	Destroy(allParts[6]);
		}
		car.transform.position =inicial_position_car;
		this.triger.transform.position=triger_initicial_pos;
		// z_offset goes back to zero because the showroom's 50-unit shifts are discarded; the
		// pieces were just restored from their saved positions.
		z_offset=0;
		curretn_part=2;
		i=1;
		start_timer_change_camera=false;
		car.GetComponent<Rigidbody>().velocity=Vector3.zero;
		ApplicationModel.show_result=false;
		// Setting this stops OnGUI from calling inicialize again during the same loading fade.
		isIniticialized=true;
		ApplicationModel.level=1;
		pause_button.GetComponent<CircularMenu>().ShowMenu(false);
		traffic.inicialize_first();
		// Unloads assets that nothing references any more, such as the pieces destroyed above.
		Resources.UnloadUnusedAssets();
		// The horn and overtake sources follow horn_parent, so moving it under the new car carries
		// them along.
		horn_parent.transform.parent=car.transform;
		horn_parent.transform.localPosition=Vector3.zero;
	}
	/// <summary>
	/// Creates the racing rival by cloning the player's car. The clone gets the mouse controller
	/// with isRacingCar set, high grip, a different paint colour and a '^' marker. The method also
	/// places start and finish pieces and a long plane, and hands both cars' label colours to
	/// show_settings.
	/// </summary>
	void Set_racing_Car(){
		start_part=(GameObject)Instantiate(Resources.Load("start"));
		finish_part=(GameObject)Instantiate(Resources.Load("finish"));
		// The start and finish pieces sit at fixed positions, z=-215 and z=4798, on either side of
		// the -200 starting line.
		start_part.transform.position=new Vector3(-37.13f, -31.262f, -215f);
		finish_part.transform.position=new Vector3(-37.13f, -31.262f,4798f);

		Vector3 temp1=inicial_position_car;
		temp1.x=-3.64f;
		ApplicationModel.isRacing_car_finished=false;
		racing_car=GameObject.Instantiate(car);
		// Collisions between the two cars' Collider children are ignored, so the cars pass through
		// each other.
		Collider col1=racing_car.transform.FindChild("Collider").gameObject.GetComponent<MeshCollider>();
		Collider col2=car.transform.FindChild("Collider").gameObject.GetComponent<MeshCollider>();
		Physics.IgnoreCollision(col1, col2);
		racing_car.transform.GetComponent<CarDynamics>().SetController("mouse");
		racing_car.transform.GetComponent<MouseCarController>().isRacingCar=true;
		racing_car.AddComponent<racing_controller>();
		racing_car.GetComponent<racing_controller>().current_row=3; 
		//* these two are important 
		racing_car.GetComponent<Axles>().frontAxle.sidewaysGripFactor=10; 
		racing_car.GetComponent<Axles>().rearAxle.sidewaysGripFactor=10; 
		// Target speed is the player's max_speed divided by 3.8; for max_speed 190 that gives 50.
		racing_car.transform.GetComponent<MouseCarController>().random_velocity=car.GetComponent<spcification>().max_speed/3.8f;	
		// Update_positions reads this to put the rear destroyer 18 units behind the player.
		ApplicationModel.distance_to_destroy_back=18;
		Destroy(racing_car.GetComponent<controllerBotCar>());
		racing_car.transform.position=temp1;
		// A copy of the material is painted, so the material the player's car uses keeps its
		// colour.
		Material temp_mat=Instantiate(racing_car.GetComponent<spcification>().car_mat); 
		// Random.Range with int arguments excludes the upper bound, so the index is 0 to 6. A
		// colour equal to the player's is redrawn at most twice.
		int random_color=Random.Range(0,7);
		temp_mat.color=traffic.colors[random_color];
		if(temp_mat.color==racing_car.GetComponent<spcification>().car_mat.color)
		{
			random_color=Random.Range(0,7);
			temp_mat.color=traffic.colors[random_color];
		}
		if(temp_mat.color==racing_car.GetComponent<spcification>().car_mat.color)
		{
			random_color=Random.Range(0,7);
			temp_mat.color=traffic.colors[random_color];
		}

		// On grandchildren named 'Combined mesh', the copy replaces a material whose name up to
		// the first space equals car_mat's name. Unity adds ' (Instance)' to instanced material
		// names, and the split strips it. The break leaves only the inner loop.
		if(racing_car.GetComponent<spcification>().car_number!=10){
			foreach (Transform child in racing_car.transform) {
				foreach (Transform child2 in child) {
					if(child2.name=="Combined mesh" )
					{
						Debug.Log( child2.GetComponent<Renderer>().material.name.Split(' ')[0]);
						if(child2.GetComponent<Renderer>().material.name.Split(' ')[0]==racing_car.GetComponent<spcification>().car_mat.name){
							child2.GetComponent<Renderer>().material=temp_mat;
							break;
						}
					}
				}
			}

		}


		// i_c becomes the palette index equal to the player's colour; if none matches, it keeps
		// its previous value.
		Color temp_t=car.GetComponent<spcification>().car_mat.color;
		if(temp_t==traffic.colors[0])
		{
			i_c=0;
		}
		if(temp_t==traffic.colors[1])
		{
			i_c=1;
		}
		if(temp_t==traffic.colors[2])
		{
			i_c=2;
		}
		if(temp_t==traffic.colors[3])
		{
			i_c=3;
		}
		if(temp_t==traffic.colors[4])
		{
			i_c=4;
		}
		if(temp_t==traffic.colors[5])
		{
			i_c=5;
		}
		if(temp_t==traffic.colors[6])
		{
			i_c=6;
		}

		// Both switches map a palette index to a label colour. Index 0 uses traffic.brown, and any
		// other value falls back to white.
		Color text_color;
		switch(random_color)
		{
		case 0:
			text_color=traffic.brown;
			break;
		case 1:
			text_color=Color.white;
			break;
		case 2:
			text_color=Color.black;
			break;
		case 3:
			text_color=Color.red;
			break;
		case 4:
			text_color=Color.blue;
			break;
		case 5:
			text_color=Color.green;
			break;
		case 6:
			text_color=Color.yellow;
			break;
		default:
			text_color=Color.white;
			break;

		}
		Color text_color2;
		switch(i_c)
		{
		case 0:
			text_color2=traffic.brown;
			break;
		case 1:
			text_color2=Color.white;
			break;
		case 2:
			text_color2=Color.black;
			break;
		case 3:
			text_color2=Color.red;
			break;
		case 4:
			text_color2=Color.blue;
			break;
		case 5:
			text_color2=Color.green;
			break;
		case 6:
			text_color2=Color.yellow;
			break;
		default:
			text_color2=Color.white;
			break;

		}
		// A red '^' TextMesh rides 1.5 above the rival, turned 180 degrees about z so it points
		// down at the car.
		GameObject TEXT=new GameObject();
		TEXT.AddComponent<TextMesh>();
		TextMesh text=TEXT.GetComponent<TextMesh>();
		text.alignment=TextAlignment.Center; 
		text.anchor=TextAnchor.MiddleCenter; 
		text.text="^";
		text.characterSize=0.04f;
		text.lineSpacing=0.3f;
		text.fontSize=200;
		text.color=Color.red;
		TEXT.transform.parent=racing_car.transform;
		TEXT.transform.localPosition=new Vector3(0,1.5f,0);
		TEXT.transform.eulerAngles=new Vector3(0,0,180);
		// show_settings receives the rival's and the player's colours; reSet_colors asks it to
		// apply them.
		GetComponent<show_settings>().racing_car=text_color;
		GetComponent<show_settings>().car=text_color2;
		GetComponent<show_settings>().reSet_colors=true;

		// A primitive plane stretched 600 times along z is laid under the route near the track
		// centre.
		plane=GameObject.CreatePrimitive(PrimitiveType.Plane);
		plane.transform.position=new Vector3(-1.54f, -0.01f, 2061.29f);
		plane.transform.localScale=new Vector3(1.5f,0.8f,600);
	}
	/// <summary>
	/// Update_positions runs first every frame, so On_playing sees the current distance_covered and
	/// temp.
	/// </summary>
	void Update () {
		Update_positions();

		if(ApplicationModel.level==1){
			On_playing();
		}else{
			Next_prev_car();
			not_playing();
		}
	}


	/// <summary>
	/// Draws the countdown, fades, loading text, pickers, HUD and showroom, and advances
	/// loading_index as the fade alpha crosses set thresholds.
	/// </summary>
	void OnGUI () {
		// The countdown runs only in race mode and only while timeLeft is above zero. It is drawn
		// from OnGUI, which runs once per GUI event, so its timers count on the repaint alone.
		if(timeLeft>0&& ApplicationModel.level==1&& ApplicationModel.isRacing){start_counter();}
		// The overlay texture is enabled on every call; the else branch at the end turns it off
		// when loading_index is 0.
		fading.enabled=true;
		loading_style.normal.textColor=Color.yellow;
		if(loading_index!=0){
			if(loading_index==1 && stop_fading==false){
				// Each GUI event moves alpha toward black by 0.3*Time.deltaTime of the remaining
				// gap, about 0.5% at 60 fps. OnGUI runs more than once per frame, so the fade
				// speed also depends on how many events arrive.
				fading.color=Color.Lerp(fading.color, Color.black, 0.3f*Time.deltaTime);
				if(fading.color.a>=0.2){
					loading_style.fontSize=w60;
					GUI.Box(new Rect(0,0,Screen.width,Screen.height), "Loading...",loading_style);
				}
				// inicialize runs while the screen is mostly dark, at alpha 0.6, just before the
				// switch to fading in at 0.65.
				if(fading.color.a>=0.6 && isIniticialized==false){
					inicialize();
				}
			}
			if(loading_index==3 && stop_fading==false){
				fading.color=Color.Lerp(fading.color, Color.black, 0.3f*Time.deltaTime);
			}
			if(loading_index==4 && stop_fading==false){
				fading.color=Color.Lerp(fading.color, Color.black, 0.3f*Time.deltaTime);
			}
			if(loading_index==2){
				fading.color=Color.Lerp(fading.color, Color.clear, 0.8f*Time.deltaTime);
			}
			// At 0.65 the fade reverses: stop_fading ends the darkening, and state 2 lerps back to
			// clear at the faster 0.8 rate.
			if(fading.color.a>=0.65f && loading_index==1){
				stop_fading=true;
				loading_style.fontSize=w60;
				GUI.Box(new Rect(0,0,Screen.width, Screen.height), "Loading...",loading_style);
				loading_index=2;
			}
			// Below alpha 0.08 the overlay is cleared and sound restored. Clearing
			// ApplicationModel.open_menu lets Next_prev_car accept car switches again.
			if(fading.color.a<=0.08f && loading_index==2){
				loading_index=0;
				fading.color=Color.clear;
				ApplicationModel.open_menu=false;
				un_mute();
			}
			// The result screen appears once the crash fade reaches alpha 0.35.
			if(fading.color.a>=0.35f && loading_index==3){
				ApplicationModel.show_result=true;
				pause_button.GetComponent<CircularMenu>().HideMenu(true);
				mute();
				// Banking happens once per result; replay and inicialize set update_result again.
				if(update_result==true){
					if(ApplicationModel.isRacing==true && ApplicationModel.isWin==true)
					{//* winner point is not added so far, we assume  it to be average of speed point and overtake point
						winner_point=(score+close_overtake)/2; //*which means for winning in racing mode, we dont need to consider distance or win check
					}
					// Example for a racing win with score 100, close_overtake 40 and an
					// opposite-lane total of 30: winner_point is (100+40)/2=70, so score becomes
					// 100+30+40+70=240.
					score=score+(distance_opposite_line_overall+close_overtake+winner_point);
					// Money is stored as an int, so the fraction of score is dropped: 240.7 adds
					// 240.
					PlayerPrefs.SetInt("money",(int)score+PlayerPrefs.GetInt("money"));
					update_result=false;
					appodeal_show.show_banner=true;
					// best is read before the comparison, so only a higher score overwrites it.
					ApplicationModel.best=PlayerPrefs.GetInt("best");
					if(ApplicationModel.best<score){
						PlayerPrefs.SetInt("best",(int)score);
					}
					// The static show flag is set on every second run, and the counter then starts
					// over.
					if(app_show_counter>=2){
						app_show_counter=0;
						appodeal_show.show_appo=true;
					}
				}
				// A timeScale of 0 freezes the game under the result screen. Time.deltaTime is
				// then zero, so the fades stop as well.
				Time.timeScale=0;
				stop_fading=true;
			}
			// Leaving for the main menu closes the pause menu, opens the menu through input_button
			// and fades back in through state 2.
			if(fading.color.a>=0.55f && loading_index==4){
				ApplicationModel.show_pause_menu=false;
			input_button("open_menu");
			stop_fading=true;
			loading_index=2;
			}
			if(loading_index==5){
				choose_traffic_mode();
			}
			if(loading_index==6){
				choose_location();
			}
		}else{
			stop_fading=false;
			fading.enabled=false;
			time_for_fade=0;
		}
		
		loading_style.fontSize=w32;
		
		// The HUD only draws during a run while no loading, result, settings or fade overlay is
		// up.
		if(ApplicationModel.level==1 && loading==false && ApplicationModel.show_result==false && ApplicationModel.show_s==false && loading_index==0){
			// The 'TAP TO BRAKE' prompt stays until the player presses brake halfway; then it
			// clears ApplicationModel.show_rect_for_brake for good.
			if(ApplicationModel.show_rect_for_brake==true && ApplicationModel.show_pause_menu==false &&ApplicationModel.steering_mode!=1){
				loading_style.fontSize=w60;
				GUI.Box(new Rect(Screen.width/2-Screen.width*3/12,Screen.height-h275, Screen.width*3/6, h275),string.Empty);
				GUI.Box(new Rect(Screen.width/2-Screen.width*3/12,Screen.height-h275, Screen.width*3/6, h275),string.Empty);
				GUI.Box(new Rect(Screen.width/2-Screen.width*3/12,Screen.height-h275, Screen.width*3/6, h275),"TAP TO BRAKE",loading_style);
				if(car.GetComponent<MobileCarController>().brake>=0.5){ApplicationModel.show_rect_for_brake=false;}
			}
			loading_style.fontSize=w32;

			float hud_offset=h15; 
			
			// In racing mode the placing is judged only by z: the rival ahead shows '#2' in red,
			// and otherwise '#1' shows in green.
			if(ApplicationModel.isRacing){
				if(racing_car.transform.position.z>car.transform.position.z){
					loading_style.normal.textColor=Color.red;
					GUI.Box(new Rect(w36,h110,w32, h40), "#2",loading_style);
				}
				else{loading_style.normal.textColor=Color.green;
					GUI.Box(new Rect(w36,h110,w32, h40), "#1",loading_style);
				}
				loading_style.normal.textColor=Color.yellow;
			}
			
			// Distance is shown in km with two decimals: 1534.2 units shows 1.53km.
			float temp_covered_distance=distance_covered/1000f;
			GUI.Box(new Rect(Screen.width-w140,h110+hud_offset, w130, h50),string.Empty);
			GUI.Box(new Rect(Screen.width-w140,h110+hud_offset, w130, h50),string.Empty);
			GUI.Box(new Rect(Screen.width-w140,h110+hud_offset, w130, h40), string.Empty+temp_covered_distance.ToString("F2")+"km",loading_style);
			loading_style.normal.textColor=Color.green;
			int score_box_height=0;
			int opposite_offset=0;
			// Levels 0 and 1 have no bonus line, so the score box is shorter (h50) and the
			// opposite-lane box moves up by h25. Level 0 shows the speed in red.
			if(current_speed_level==0||current_speed_level==1){
				score_box_height=h50;
				opposite_offset=-h25;
				if(current_speed_level==0){
					loading_style.normal.textColor=Color.red;
				}
			}else{
				score_box_height=h90;
				if(current_speed_level!=0){
					loading_style.normal.textColor=Color.green;
				}
			}
			GUI.Box(new Rect(Screen.width-w140,h170+hud_offset,w130, h50),string.Empty);
			GUI.Box(new Rect(Screen.width-w140,h170+hud_offset,w130, h50),string.Empty);
			GUI.Box(new Rect(Screen.width-w140,h170+hud_offset,w130, h40),string.Empty+(int)absVelo+"km/h",loading_style);
			loading_style.normal.textColor=Color.green;
			if(current_speed_level==0){
				loading_style.normal.textColor=Color.white;
			}
			GUI.Box(new Rect(Screen.width-w140,h230+hud_offset, w130, score_box_height),string.Empty);
			GUI.Box(new Rect(Screen.width-w140,h230+hud_offset, w130, score_box_height),string.Empty);
			GUI.Box(new Rect(Screen.width-w140,h235+hud_offset, w130, h40)," $ "+(int)score,loading_style);
			// Levels 2, 3 and 4 show +20%, +40% and +60% under the score.
			string score_status=string.Empty;
			if(current_speed_level==2){
				score_status="20%";}
			if(current_speed_level==3){
				score_status="40%";}
			if(current_speed_level==4){
				score_status="60%";
			}

			loading_style.normal.textColor=Color.yellow;
			if(current_speed_level==2 || current_speed_level==3 || current_speed_level==4 ){
				GUI.Box(new Rect(Screen.width-w140, h275+hud_offset,w130, h40),"+"+score_status,loading_style);
			}

			// The opposite-lane box shows the bonus of the current stretch only; it is added to
			// distance_opposite_line_overall when the car leaves the lane.
			if(is_in_opposite==true){
				GUI.Box(new Rect(Screen.width-w140, h330+opposite_offset+hud_offset,w130, h120),string.Empty);
				GUI.Box(new Rect(Screen.width-w140, h330+opposite_offset+hud_offset,w130, h120),string.Empty);
				//* made it to be dynamic font scalling
				loading_style.fontSize=w24;
				loading_style.normal.textColor=Color.yellow;
				GUI.Box(new Rect(Screen.width-w140, h345+opposite_offset+hud_offset,w130, h40),"Opposite \n Line:",loading_style);
				loading_style.fontSize=w28;
				loading_style.normal.textColor=Color.green;
				GUI.Box(new Rect(Screen.width-w140, h400+opposite_offset+hud_offset,w130,h40),"$"+(int)distance_opposite_line+string.Empty,loading_style);
			}	


		}
		// The showroom draws only at level 0, with a car set, settings closed and no fade.
		if(ApplicationModel.level==0 && car && ApplicationModel.show_s==false && loading_index==0){
				show_main_menu();
			ApplicationModel.car=car;
			GetComponent<show_settings>().show_top3();
			GetComponent<show_settings>().show_bars();
		}	
		
	}
	/// <summary>
	/// Runs the race start. Both cars are held still at z=-200 while digits count down, then GO
	/// shows for half a second. OnGUI only calls this while timeLeft is above zero.
	/// </summary>
	void start_counter(){
			if(Event.current.type==EventType.Repaint){timeLeft -= Time.deltaTime;}
			if(bool_for_go==true)
			{
				car.transform.GetComponent<Rigidbody>().isKinematic=false ;
				racing_car.transform.GetComponent<Rigidbody>().isKinematic=false ;
				racing_car.transform.GetComponent<Drivetrain>().gear=2;
				if(Event.current.type==EventType.Repaint){time_for_go-=Time.deltaTime;}
				if(time_for_go<=0){
					bool_for_go=false;
					
				}else{
					style5.fontSize=scale_widht(75);
				GUI.Box(new Rect(Screen.width/2-100,Screen.height/2-200,200,200),"GO!",style5);

				}
				
			}
			// While time remains, both cars are set level, stopped and kinematic each call, so the
			// start stays fixed until the countdown ends.
			if(timeLeft<=0){
			}else{
				car.transform.eulerAngles=new Vector3(0,0,0);
				racing_car.transform.eulerAngles=new Vector3(0,0,0);
				car.transform.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
				racing_car.transform.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
				Vector3 racing_position=racing_car.transform.position;
				Vector3 car_position=car.transform.position;
				racing_position.z=-200;
				car_position.z=-200;
				racing_car.transform.position=racing_position;
				car.transform.position=car_position;
				car.transform.GetComponent<Rigidbody>().isKinematic=true;
				racing_car.transform.GetComponent<Rigidbody>().isKinematic=true;

				// The font size follows timeLeft, so each digit shrinks as its window runs out: at
				// timeLeft 2.0 the '2' uses scale_widht(240).
				if(timeLeft<3.5f && timeLeft>3.0f){
					style5.normal.textColor=Color.yellow;
					style5.fontSize=scale_widht(Mathf.RoundToInt(60*timeLeft));
					GUI.Box(new Rect(Screen.width/2-100,Screen.height/2-200,200,200),"3",style5);

				}
				if(timeLeft < 3.0f && timeLeft>1.5f) {
					style5.normal.textColor=Color.yellow;
					style5.fontSize=scale_widht(Mathf.RoundToInt(120*timeLeft));
					GUI.Box(new Rect(Screen.width/2-100,Screen.height/2-200,200,200),"2",style5);

				}
				if(timeLeft<1.5f && timeLeft>0.0f){
					style5.normal.textColor=Color.yellow;
					style5.fontSize=scale_widht(Mathf.RoundToInt(180*timeLeft));
					GUI.Box(new Rect(Screen.width/2-100,Screen.height/2-200,200,200),"1",style5);
					// Below 0.2 the GO phase starts with half a second on time_for_go. Because
					// OnGUI stops calling this at zero, GO shows until whichever timer ends first.
					if(timeLeft<0.2){
						bool_for_go=true;
						time_for_go=0.5f;
					}
				}
			}
	}	
	/// <summary>
	/// Recomputes the run distance, keeps the player's body non-kinematic, and moves the sun and
	/// both destroyers along with the car.
	/// </summary>
	void Update_positions(){
		if(car!=null){
		// This is the straight-line distance from inicial_position_car, so sideways offset counts
		// too: a car 3 units to the side at the start reads 3.
		distance_covered=Vector3.Distance(car.transform.position, inicial_position_car) ;		
		car.GetComponent<Rigidbody>().isKinematic=false;
		// The sun keeps a fixed x and height and stays 123 units ahead of the car in z.
		sun.transform.position=new Vector3(-8,12f,car.transform.position.z+133-10);
		}

		// Example: with the car at z 100 and distance_to_destroy_back 18, the rear destroyer sits
		// at 82, and the front one at 82 plus distance_to_destroy_forward.
		temp=car.transform.position;
		temp.z=temp.z-ApplicationModel.distance_to_destroy_back;
		this.destroyer.transform.position=temp;
		temp.z=temp.z+ApplicationModel.distance_to_destroy_forward;
		destroyer2.transform.position=temp;
	}


	//* not playing level0 and level1
 	
	void not_playing(){
		GUIS.gameObject.SetActive(false);
		if(preBuy==true || ApplicationModel.show_s==true){
			next_prev.GetComponent<CircularMenu>().HideMenu(false);
		}else if( loading_index==0){
			next_prev.GetComponent<CircularMenu>().ShowMenu(true);
			//* This only is atcive when you change the opic and change the car, changing occurs after one second
		}
		if(start_timer_change_camera==true){ //*this will wait for new car to be disabled, delay sould be more than 1 second so that car is iniciliezed for choosing next car
			timer_value+=Time.deltaTime;
			// After one second the previous car is parked by disable_car, and any pending purchase
			// dialog is dropped.
			if(timer_value>1){
				timer_value=0;
				start_timer_change_camera=false;
				preBuy=false;
				if(car){
				disable_car();
				}
				
			}
		}
	
	}

	//*playing level1
	void On_playing(){
		Vector3 temp_right_gui=right_gui.transform.localPosition;
		Vector3 temp_brake=brake.transform.localPosition;
		Vector3 temp_brake_scale=brake.transform.localScale;

		// With auto acceleration and a steering mode other than 1, the brake is widened and made
		// transparent, and the right-side controls shift.
		if(ApplicationModel.auto_acc==1 && ApplicationModel.steering_mode!=1 ){
				temp_brake_scale.x=0.6f;
				temp_brake_scale.y=1;
				temp_right_gui.x=-4.63f;
				temp_brake.x=-5.01f;
				Color t_color=Color.white;
				t_color.a=0;
				brake.color=t_color;


		}else{
				temp_right_gui.x=-5.21f;
				temp_brake_scale.y=0.18f;
			   temp_brake.x=-4.8f;
			   temp_brake_scale.x=0.08f;
			}
		brake.transform.localScale=temp_brake_scale;
		right_gui.transform.localPosition=temp_right_gui;
		brake.transform.localPosition=temp_brake;

		if(ApplicationModel.show_pause_menu==true || ApplicationModel.show_s==true || ApplicationModel.show_result==true){
			GUIS.gameObject.SetActive(false);
		}else{
			GUIS.gameObject.SetActive(true);
		}
		if(ApplicationModel.steering_mode!=0){
			left_gui.SetActive(false);
			right_gui.SetActive(false);
		}else{
			left_gui.SetActive(true);
			right_gui.SetActive(true);
		}
		if(ApplicationModel.auto_acc==1){
			throtle_button.SetActive(false);
		}else{
			throtle_button.SetActive(true);
		}
		float temp1=0.1f;
		float temp2=0.3f;
		float temp3=0.5f;
		float temp4=0.8f;
		// Drivetrain.velo is multiplied by 3.6 and shown as km/h.
		absVelo=Mathf.Abs(car.GetComponent<Drivetrain>().velo)*3.6f;

		// Leaving x between -13 and 9, or dropping below y=-2, ends the run; the check below then
		// starts the result fade.
		if(car.transform.position.x>9 || car.transform.position.x <-13 || car.transform.position.y<-2)
		{
			ApplicationModel.isCrashed=true;

		}
		// Score grows by the distance since distance_covered1 times a speed factor: at 120 km/h,
		// going from 1000 to 1002 adds 2*0.3=0.6. Speeds of 50 to 60, or exactly 100, 150 or 200,
		// match no branch. The level and baseline then stay as they were, and the gap is scored
		// when a branch next matches.
		if(absVelo>60 && absVelo<100){
			score+=(distance_covered-distance_covered1)*temp1;
			current_speed_level=1;
			distance_covered1=distance_covered;
		}
		else if(absVelo<150 && absVelo >100){
			score+=(distance_covered-distance_covered1)*temp2;
			distance_covered1=distance_covered;
			current_speed_level=2;
		}
		else if(absVelo<200 && absVelo >150){
			score+=(distance_covered-distance_covered1)*temp3;
			distance_covered1=distance_covered;
			current_speed_level=3; 
		}
		else if(absVelo>200){
			score+=(distance_covered-distance_covered1)*temp4;
			distance_covered1=distance_covered;
			current_speed_level=4;
		}else if(absVelo<50){
			distance_covered1=distance_covered;
			current_speed_level=0;
		}

		//* This will check if it goes of track or if there is no track opposite without checking
		if(ApplicationModel.isOneDirection==false){
		bool in_opposite_lane=false;
		if(ApplicationModel.is_left_handed==0){
				in_opposite_lane=car.transform.position.x <-2; 
		}
		// With left-handed traffic, the opposite lane begins at x > -0.5 instead of x < -2.
		if(ApplicationModel.is_left_handed==1){
				in_opposite_lane=car.transform.position.x>-0.5; 
		}
		if(in_opposite_lane==true && ApplicationModel.isCrashed==false){ //* if our car is in opposite going it gets count as distance
			is_in_opposite=true;
			// The baseline is taken on the first frame of each stay in the opposite lane, because
			// update_speed_type turns true whenever the car is outside it.
			if(update_speed_type==true){
				distance_covered2=distance_covered;
				update_speed_type=false;
			}
			// The bonus is 0.3 per unit driven in that lane: entering at 800 and now at 900 gives
			// 30.
			distance_opposite_line=(distance_covered-distance_covered2)*0.3f;
		}else{
			update_speed_type=true;
			distance_covered2=0;
			is_in_opposite=false;
			// On leaving the lane, the stretch's bonus is added to the overall total that the
			// result screen adds to score.
			if(distance_opposite_line!=0){
				distance_opposite_line_overall=	distance_opposite_line+distance_opposite_line_overall;
			}
			distance_opposite_line=0;
		}
		}
		// The loading_index check makes the crash start the result fade once instead of on every
		// frame.
		if(ApplicationModel.isCrashed==true && loading_index==0){
			loading_index=3;
			fading.enabled=true;
		}
		// Replay fades back in through state 2 and sets update_result, so the next result banks
		// its score again.
		if(ApplicationModel.replay==true){
			update_result=true;
			loading_index=2;
			replay();
			ApplicationModel.replay=false;
		}
		// The horn loops for as long as the flag is held and lights the car's light; releasing it
		// stops both.
		if(ApplicationModel.horn==true){
			if(!horn_sound_source.isPlaying){
			horn_sound_source.Play();
				}

			light_car.GetComponent<Light>().enabled=true;
		}else{
			horn_sound_source.Stop();
			time_flashing=0;

			light_car.GetComponent<Light>().enabled=false;
		}
		bool out_of_track=false;
		// The road counts as the x range -9 to 6, which is narrower than the crash range.
		if(car.transform.position.x<6 && car.transform.position.x>-9){
			out_of_track=false;
		}else{out_of_track=true;}
		// A car off the road at under 5 km/h for more than 3 seconds is moved back into its lane.
		// It goes to x=0 for right-handed traffic or x=-3.6 for left-handed, keeping its z.
		if(out_of_track==true && absVelo< 5){
			time_out+=Time.deltaTime;
			if(time_out>3){
				Vector3 on_lane=car.transform.position;
				if(ApplicationModel.is_left_handed==0){
				on_lane.x=0;
				}
				else{on_lane.x=-3.6f;}
				car.transform.position=on_lane;
			}
		}else{
			time_out=0;
		}
		// Close passes only count above 100 km/h, on the road, with no crash and no collision
		// flagged.
		if(absVelo>100 && ApplicationModel.isCrashed==false && ApplicationModel.is_colliding==false && out_of_track==false){
			// Each side is probed 0.8 beyond half the car's width, 0.2 up, at 1 unit ahead and 1
			// unit behind. A pass registers when both probes on one side touch something.
			bool right_ahead=checkRow(x_size/2+0.8f,0.2f,1.0f);
			bool right_behind=checkRow(x_size/2+0.8f,0.2f,-1.0f);
			bool left_ahead=checkRow(-x_size/2-0.8f,0.2f,1.0f);
			bool left_behind=checkRow(-x_size/2-0.8f,0.2f,-1.0f);
			Vector3 text_pos=text_3d.transform.position;
			// The floating '+' text hides 15 units after the last pass. Until then it follows the
			// car's z and rises by (distance since the pass)/80, added to its height every frame,
			// so the rise speeds up.
			if(distance_covered-overtake_number_position>15)
			{
				text_3d.SetActive(false);
			}else{
			text_pos.z=car.transform.position.z;
			text_pos.y=text_pos.y+(distance_covered-overtake_number_position)/80;
			text_3d.transform.position=text_pos;
			if(ApplicationModel.isCrashed==false)
			{
				text_3d.SetActive(true);
			}else{
				text_3d.SetActive(false);
			}
			}
			if(right_ahead==true && right_behind==true && isTouching==false)
			{
				if(!overtake_sound.isPlaying){
				overtake_sound.Play();
				}
				 
				isTouching=true;
				close_overtake+=20; 
				Vector3 position_new_text=car.transform.position;
				// temp.x is the car's x from Update_positions, so the text appears at the side
				// where the pass happened, 3 units ahead.
				position_new_text.x=temp.x+x_size/2; 
				position_new_text.z=3+position_new_text.z;
				text_3d.transform.position=position_new_text;
				text_3d.transform.LookAt(this.gameObject.transform.position);
				overtake_number_position=distance_covered;
			}
			// The latch only frees when both probes on that side are clear, so a long vehicle
			// alongside counts once.
			if(right_ahead==false && right_behind==false)
			{
				isTouching=false;
			}	
			 
			if(left_ahead==true && left_behind==true && isTouching2==false)
			{ 
				if(!overtake_sound.isPlaying){
				overtake_sound.Play();
				}
				isTouching2=true; 
				close_overtake+=20;
				Vector3 position_new_text=car.transform.position;
				position_new_text.x=temp.x-x_size/2;
				position_new_text.z=3+position_new_text.z;
				text_3d.transform.position=position_new_text; 
				text_3d.transform.LookAt(this.gameObject.transform.position);
				overtake_number_position=distance_covered;
			}
			if(left_ahead==false && left_behind==false)
			{
				isTouching2=false;
			}

			
			
		}	
		// ApplicationModel.is_colliding is cleared only once the overtake sound has finished.
		if(!overtake_sound.isPlaying){
			ApplicationModel.is_colliding=false;
		}
	}
	/// <summary>
	/// Runs the showroom car. When the sources exist, it sets engine volume and pitch from the
	/// drivetrain; otherwise it creates them. It also handles next and previous requests by
	/// bringing the chosen car 50 units behind the current one and shifting the road back with it.
	/// </summary>
	void Next_prev_car(){
		// Unity treats destroyed or null sources as false, so a missing pair falls through to the
		// rebuild below.
		if(throtle && no_throtle)
		{
		float throttle=car.GetComponent<Drivetrain>().throttle;
		float rpm=(car.GetComponent<Drivetrain>().rpm/car.GetComponent<Drivetrain>().maxRPM);
		// Above max_speed the pitch is pinned by an rpm ratio of 0.8. Throttle is eased toward
		// 0.7, and capped to 0.5 once it reaches 0.7. Only the throttle source is updated.
		if(((car.GetComponent<Drivetrain>().velo)*3.6)>car.GetComponent<spcification>().max_speed){
		rpm=0.8f;float par=1.0f;
			throttle=Mathf.SmoothDamp(throttle,0.7f,ref par, 2*Time.deltaTime);

			if (throttle>=0.7f)
			{
				throttle=0.5f;
			}
			throtle.volume=Mathf.Clamp01(throttle*0.35f*rpm+0.07f*rpm);
			throtle.pitch=0.5f+1*rpm;

		}else{
		// Example: throttle 1 and an rpm ratio of 0.5 give volume 0.35*0.5+0.07*0.5=0.21 and pitch
		// 1.0, while the off-throttle source gets volume 0.
		throtle.volume=Mathf.Clamp01(throttle*0.35f*rpm+0.07f*rpm);
		throtle.pitch=0.5f+1*rpm;
		no_throtle.volume=Mathf.Clamp01((1-throttle)*0.35f*rpm);
		no_throtle.pitch=0.5f+1*rpm;
		}
		un_mute();
		}else{
		engineThrottle=car.GetComponent<spcification>().engineThrottle;
		AudioClip no_engineThrottle=car.GetComponent<spcification>().no_engineThrottle;
		this.throtle=CreateAudioSource(engineThrottle, true, true, Vector3.zero);
		this.no_throtle=CreateAudioSource(no_engineThrottle, true, true, Vector3.zero);
		}	
		// Requests are ignored while the menu is opening or a car is being looked at. During a
		// switch's one-second timer they are discarded.
		if((next_car || prev_car)){
			if(ApplicationModel.open_menu==false && isLookingCar==false){
				if(start_timer_change_camera==false){
				previ_car=car;
				Vector3 inici=car.transform.position;
				inici.x=inicial_position_car.x;
				inici.y=inicial_position_car.y;
				
				
				// The new car is placed 50 behind the current one on the start line's x and y.
				inici.z=inici.z-50;
				if(next_car==true){
					current_car_number++;
				}
				if(prev_car==true){
					current_car_number--;
				}
				// The index wraps at both ends: next on the last car gives 0, and previous on 0
				// gives the last index.
				if(current_car_number>= car_to_show_number.Length){
					current_car_number=0;
				}
				if(current_car_number<0){
					current_car_number=car_to_show_number.Length-1;
				}
				next_car=false;
				prev_car=false;
				car=car_to_show_number[current_car_number];

				engineThrottle=car.GetComponent<spcification>().engineThrottle;
				AudioClip no_engineThrottle=car.GetComponent<spcification>().no_engineThrottle;
				throtle=CreateAudioSource(engineThrottle, true, true, Vector3.zero);
				no_throtle=	CreateAudioSource(no_engineThrottle, true, true, Vector3.zero);

				un_mute();
				car.SetActive(true);
				car.transform.GetComponent<CarDynamics>().SetController("mobile");
				// The new car's parking spot is saved before it moves; disable_car later puts the
				// old car there.
				position_disabled_Car=car.transform.position;
				car.transform.position=inici;
				car.transform.eulerAngles=Vector3.zero;
				car.GetComponent<Rigidbody>().isKinematic=false;
				car.GetComponent<Drivetrain>().gear=2;
				car.GetComponent<Drivetrain>().automatic=true;
				start_timer_change_camera=true;
				update_target=true;
				GetComponent<CarCameras>().target=car.transform;
				ApplicationModel.car=car;
				light_car.transform.parent=null;
				// Every piece and the triger shift back 50, and z_offset records it, so pieces
				// placed later by update_position stay in line.
				foreach(GameObject parts in allParts)
				{
					Vector3 temp=parts.transform.position;
					temp.z=temp.z-50;
					parts.transform.position=temp;
				}
				Vector3 temp4=triger.transform.position;
				temp4.z=temp4.z-50;
				triger.transform.position=temp4;
				z_offset=z_offset-50;

				}else{
					next_car=false;
				prev_car=false;
				}
			}
		}
	}
	




	//* this will be disabled at every next_prev if it runs nect time, it is delayed to allow awake correntcaltion
	void disable_car(){
		if(previ_car){
		previ_car.GetComponent<Rigidbody>().isKinematic=true;
		// position_disabled_Car holds where the newly shown car was parked, so the two cars swap
		// places.
		previ_car.transform.position=position_disabled_Car;
		// The old car is switched to the external controller and its 'audio' children are removed,
		// so only the shown car's engine sources play.
		previ_car.transform.GetComponent<CarDynamics>().SetController("external");
	    foreach (Transform child in previ_car.transform) {
			if(child.name=="audio"){
				Destroy(child.gameObject); //* whenever audio clip are given to jest one car, it has some flipflop with all
			}
		}
	}}
	/// <summary>
	/// Moves one road piece forward per next_part request. The piece is taken from allParts in the
	/// showroom or from the part_mode list in a run. It is placed at z=i*500+z_offset, and triger
	/// is moved to the same z. With three pieces in parts1 after a reset, the first call puts entry
	/// 2 at z=500 and the next wraps to entry 0 at z=1000.
	/// </summary>
	void update_position(){
	if(next_part==true){
		ApplicationModel.is_updated_part=true;
		part=null;
		if(ApplicationModel.level==0){
			// In the showroom the wrap goes to 1, not 0, so allParts[0] is not placed again there.
			if(curretn_part==allParts.Length){curretn_part=1;}
			part=allParts[curretn_part];
		}
		if(ApplicationModel.level==1 && ApplicationModel.part_mode==0){
			if(curretn_part==parts1.Length){curretn_part=0;}
			part=parts1[curretn_part];
		}
		if(ApplicationModel.level==1 && ApplicationModel.part_mode==1){
			if(curretn_part==parts2.Length){curretn_part=0;}
			part=parts2[curretn_part];
		}
		if(ApplicationModel.level==1 && ApplicationModel.part_mode==3 ){
			if(curretn_part==parts3.Length){curretn_part=0;}
			part=parts3[curretn_part];
		}
		curretn_part++; 
		next_part=false;
		Vector3 temp=this.triger.transform.position;
		next_part_position.z=i*500+z_offset;
		for_triger=i*500;
		temp.z=for_triger+z_offset;
		this.triger.transform.position=temp;
		i++;
		part.transform.position=next_part_position;
	}
	}
	/// <summary>
	/// Maps button names to actions. 'menu' and 'replay' only set ApplicationModel flags;
	/// 'open_menu' rebuilds the showroom; 'play' opens the traffic-mode picker; 'pause' and
	/// 'continiue' freeze and resume time and sound; 'next' and 'previous' request a car switch.
	/// </summary>
	public void input_button(string input){
		if(input=="menu"){
			ApplicationModel.level=0;
		}
		if(input=="replay"){
			ApplicationModel.replay=true;
		}
		if(input=="open_menu_prev"){
			loading2=true;
		}
		// open_main_menu runs with loading_index 2, so the showroom fades in once it is rebuilt.
		if(input=="open_menu"){
			loading_index=2;
			open_main_menu();
			open_menu=true;
			ApplicationModel.open_menu=true;
			Time.timeScale=1;
			next_prev.GetComponent<CircularMenu>().ShowMenu(false);
			pause_button.GetComponent<CircularMenu>().HideMenu(false);
			menu_button.GetComponent<CircularMenu>().HideMenu(false);
			loading2=false;

			un_mute();
		}
		// The fade overlay is resized to the full screen before the pickers start using it.
		if(input=="play"){
			fading.pixelInset= new Rect(0,0,Screen.width,Screen.height);
			
			loading_index=5;
			next_prev.GetComponent<CircularMenu>().HideMenu(false);

		}
		if(input=="next"){
			next_car=true;	
		}
		if(input=="continiue"){
			pause_button.GetComponent<CircularMenu>().ShowMenu(false);
			menu_button.GetComponent<CircularMenu>().HideMenu(false);
			Time.timeScale=1;
			un_mute();
			pause_game=false;
		}
		// Pausing sets timeScale to 0 and silences the listener; 'continiue' restores both.
		if(input=="pause"){
			pause_button.GetComponent<CircularMenu>().HideMenu(true);
			Time.timeScale=0;
			mute();
			pause_game=true;
			ApplicationModel.show_pause_menu=true;
			GUIS.SetActive(false);
		}
		if(input=="previous"){
			prev_car=true;
		}
	}
	/// <summary>
	/// AudioListener settings are global, so this silences and pauses every source in the scene.
	/// </summary>
	void mute(){
		AudioListener.volume=0;
		AudioListener.pause=true;	
	}
	void un_mute(){
		AudioListener.volume=1;
		AudioListener.pause=false;		
	}


	/// <summary>
	/// Draws the location picker. Highway sets part_mode 0, Desert 3 and City 1, and each starts
	/// the loading fade (state 1) from a clear overlay. BACK returns to the traffic-mode picker.
	/// </summary>
	void choose_location(){
		//* background view
		GUI.Box(new Rect(Screen.width/2-scale_widht(600), Screen.height/2-scale_height(350),scale_widht(1200),scale_height(700)),string.Empty);
		GUI.Box(new Rect(Screen.width/2-scale_widht(600), Screen.height/2-scale_height(350),scale_widht(1200),scale_height(700)),string.Empty);
		GUI.Box(new Rect(Screen.width/2-scale_widht(600), Screen.height/2-scale_height(350),scale_widht(1200),scale_height(700)),string.Empty);
		GUI.Box(new Rect(Screen.width/2-scale_widht(600), Screen.height/2-scale_height(350),scale_widht(1200),scale_height(700)),string.Empty);
		loading_style.fontSize=w60;
		GUI.Box(new Rect(Screen.width/2-scale_widht(200), Screen.height/2-scale_height(290),scale_widht(400),h50),"Location:",loading_style);
		loading_style.fontSize=scale_widht(40);

		loading_style.normal.textColor=Color.green;
		GUI.Box(new Rect(Screen.width/2-scale_widht(522), Screen.height/2-scale_height(198),scale_widht(300),h400),string.Empty);
		GUI.Box(new Rect(Screen.width/2-scale_widht(522), Screen.height/2-scale_height(198),scale_widht(300),h400),string.Empty);
		if(GUI.Button(new Rect(Screen.width/2-scale_widht(522), Screen.height/2-h120, scale_widht(300),scale_widht(300)),string.Empty,loading_style)){
			ApplicationModel.part_mode=0;
			loading_index=1;
			stop_fading=false;
			fading.enabled=true;
			fading.color=Color.clear;
		}
		GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(522), Screen.height/2-scale_height(116), scale_widht(300),scale_widht(300)),highway_mode);
		GUI.Box(new Rect(Screen.width/2-scale_widht(461), Screen.height/2+scale_height(-262), scale_widht(180),scale_height(180)),"Highway",loading_style);


		GUI.Box(new Rect(Screen.width/2+scale_widht(-139), Screen.height/2-scale_height(198),scale_widht(300),h400),string.Empty);
		GUI.Box(new Rect(Screen.width/2+scale_widht(-139), Screen.height/2-scale_height(198),scale_widht(300),h400),string.Empty);
		if(GUI.Button(new Rect(Screen.width/2+scale_widht(-139), Screen.height/2-scale_widht(120), scale_widht(300),scale_widht(300)),string.Empty,loading_style)){
			ApplicationModel.part_mode=3;
			loading_index=1;
			stop_fading=false;
			fading.enabled=true;
			fading.color=Color.clear;
		}
		GUI.Box(new Rect(Screen.width/2+scale_widht(-81), Screen.height/2+scale_height(-262), scale_widht(180),scale_height(180)),"Desert",loading_style);
		GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(-139), Screen.height/2-scale_height(116), scale_widht(300),scale_widht(300)),desert_mode);
		GUI.Box(new Rect(Screen.width/2+scale_widht(239), Screen.height/2-scale_height(198),scale_widht(300),h400),string.Empty);
		GUI.Box(new Rect(Screen.width/2+scale_widht(239), Screen.height/2-scale_height(198),scale_widht(300),h400),string.Empty);
		if(GUI.Button(new Rect(Screen.width/2+scale_widht(239), Screen.height/2-scale_widht(120), scale_widht(300),scale_widht(300)),string.Empty,loading_style)){
			ApplicationModel.part_mode=1;
			loading_index=1;
			stop_fading=false;
			fading.enabled=true;
			fading.color=Color.clear;
		}
		GUI.Box(new Rect(Screen.width/2+scale_widht(297), Screen.height/2+scale_height(-262), scale_widht(180),scale_height(180)),"City",loading_style);
		GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(239), Screen.height/2-scale_height(116), scale_widht(300),scale_widht(300)),city_mode);



		// The opposite-lane counters are cleared on every draw while this picker is up.
		update_speed_type=false;
		distance_opposite_line_overall=0.0f;
		distance_opposite_line=0.0f;
		loading_style.fontSize=scale_widht(30);
				loading_style.normal.textColor=Color.green;

		GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(70), Screen.height/2+h275, w140,scale_height(70)),rect_white_round_edge);
				
				
		if(GUI.Button (new Rect(Screen.width/2-scale_widht(70), Screen.height/2+h275, w140,scale_height(70)),"BACK",loading_style) ){
			
			loading_index=5;
		}}
	/// <summary>
	/// Draws the traffic-mode picker. Two Way clears isOneDirection, One Way sets it, and Racing
	/// sets both isRacing and isOneDirection. Each moves on to the location picker, and BACK closes
	/// the overlay.
	/// </summary>
	void choose_traffic_mode(){
		//* background view
		GUI.Box(new Rect(Screen.width/2-scale_widht(600), Screen.height/2-scale_height(350),scale_widht(1200),scale_height(700)),string.Empty);
		GUI.Box(new Rect(Screen.width/2-scale_widht(600), Screen.height/2-scale_height(350),scale_widht(1200),scale_height(700)),string.Empty);
		GUI.Box(new Rect(Screen.width/2-scale_widht(600), Screen.height/2-scale_height(350),scale_widht(1200),scale_height(700)),string.Empty);
		loading_style.fontSize=w60;
		GUI.Box(new Rect(Screen.width/2-scale_widht(17), Screen.height/2-scale_height(280),scale_widht(17),h50),"TRAFFIC MODE:",loading_style);
		loading_style.fontSize=scale_widht(40);
				loading_style.normal.textColor=Color.white;
		GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(-200), Screen.height/2-scale_widht(120), scale_widht(300),scale_widht(300)),circle_white_edge);
				if(GUI.Button (new Rect(Screen.width/2-scale_widht(-200), Screen.height/2-scale_widht(120), scale_widht(300),scale_widht(300)),string.Empty,loading_style) ){
						ApplicationModel.isOneDirection=false;
						ApplicationModel.isRacing=false;
						loading_index=6;
						stop_fading=false;
						fading.enabled=true;
						fading.color=Color.clear;
					}	
		GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(-270), Screen.height/2-scale_widht(100), scale_widht(160),scale_widht(160)),two_way_texture);
		GUI.Box(new Rect(Screen.width/2-scale_widht(-257), Screen.height/2+scale_widht(20), scale_widht(180),scale_widht(180)),"Two Way",loading_style);
		GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(-147), Screen.height/2-scale_widht(120), scale_widht(300),scale_widht(300)),circle_white_edge);
				if(GUI.Button (new Rect(Screen.width/2+scale_widht(-147), Screen.height/2-scale_widht(120), scale_widht(300),scale_widht(300)),string.Empty,loading_style) ){
						ApplicationModel.isRacing=false;
						ApplicationModel.isOneDirection=true;
						loading_index=6;
						stop_fading=false;
						fading.enabled=true;
						fading.color=Color.clear;
					}	
		GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(-78), Screen.height/2-scale_widht(100), scale_widht(160),scale_widht(160)),one_way_texture);
		GUI.Box(new Rect(Screen.width/2+scale_widht(-92), Screen.height/2+scale_widht(20), scale_widht(180),scale_widht(180)),"One Way",loading_style);
		GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(-495), Screen.height/2-scale_widht(120), scale_widht(300),scale_widht(300)),circle_white_edge);
				if(GUI.Button (new Rect(Screen.width/2+scale_widht(-495), Screen.height/2-scale_widht(120), scale_widht(300),scale_widht(300)),string.Empty,loading_style) ){
						ApplicationModel.isRacing=true;
						ApplicationModel.isOneDirection=true;
						loading_index=6;
						stop_fading=false;
						fading.enabled=true;
						fading.color=Color.clear;
					}	
		GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(-420), Screen.height/2-scale_widht(100), scale_widht(160),scale_widht(160)),racing);
		GUI.Box(new Rect(Screen.width/2+scale_widht(-433), Screen.height/2+scale_widht(20), scale_widht(180),scale_widht(180)),"Racing",loading_style);

		update_speed_type=false;
		distance_opposite_line_overall=0.0f;
		distance_opposite_line=0.0f;
		loading_style.fontSize=scale_widht(30);
				loading_style.normal.textColor=Color.green;

		GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(70), Screen.height/2+scale_height(240), w140,scale_height(70)),rect_white_round_edge);
				
				
		if(GUI.Button (new Rect(Screen.width/2-scale_widht(70), Screen.height/2+scale_height(240), w140,scale_height(70)),"BACK",loading_style) ){
			loading_index=0;
		}
	}



	/// <summary>
	/// Returns from a run to the showroom. It removes the racing objects and the desert pieces and
	/// reloads any destroyed allParts entries. It rebuilds parts2 from entries 0 and 1 and parts1
	/// from the rest, and puts the car, road, camera and sound back at their start.
	/// </summary>
	void open_main_menu(){
		ApplicationModel.isRacing=false;

		if(racing_car){
			Destroy(racing_car);
		}
		if(start_part){
			Destroy(start_part);
		}
		if(finish_part){
			Destroy(finish_part);
		}
		if(plane){
			Destroy(plane);
		}
		isIniticialized=false;
		watch=false;
		app_show_counter=1;
		ApplicationModel.level=0;
		result_button.GetComponent<CircularMenu>().HideMenu(false);
		// Engine sounds on the driven car are switched off and its 'audio' children removed before
		// a new showroom pair is created.
		GameObject temp=car;
	if(temp.GetComponent<SoundController>()){
			temp.GetComponent<SoundController>().enable=false;
			temp.GetComponent<SoundController>().inicilize_sounds=false;
		}
		foreach (Transform child in temp.transform) {
			if(child.name=="audio"){
				Destroy(child.gameObject);
			}
		}
		engineThrottle=car.GetComponent<spcification>().engineThrottle;
		AudioClip no_engineThrottle=car.GetComponent<spcification>().no_engineThrottle;
		throtle=CreateAudioSource(engineThrottle, true, true, Vector3.zero);
		no_throtle=	CreateAudioSource(no_engineThrottle, true, true, Vector3.zero);
		ApplicationModel.isCrashed=false;
		car=car_to_show_number[current_car_number];
		car.SetActive(true);

		int c=0;
		Destroy(parts3[0]);
		 Destroy(parts3[1]);
		 Destroy(parts3[2]);
		foreach(GameObject parts in allParts){
			// Destroyed objects compare equal to null in Unity, so each piece inicialize removed
			// is reloaded as 'part' plus (c+1): entry 2 loads part3.
			if(allParts[c]==null){ 
				//* loading from resource and make it to instantnite, but no need to make script and mesh,material as we are not using it
				int temp_3=c+1;
				allParts[c]=(GameObject)Instantiate(Resources.Load("part" +temp_3));
			}
			allParts[c].transform.position=All_part_positions[c];
			// Entries 0 and 1 become parts2[0] and parts2[1], and entry c from 2 on becomes
			// parts1[c-2].
			if(c==0 || c==1){
			parts2[c]=allParts[c];}else{
				parts1[c-2]=allParts[c];
			}
			c++;
		}
		car.transform.position =inicial_position_car;
		this.triger.transform.position=triger_initicial_pos;
		open_menu=false;
		car.transform.GetComponent<CarDynamics>().SetController("mobile");
		position_disabled_Car=car.transform.position;
		curretn_part=2;
		i=1;
		car.transform.eulerAngles=Vector3.zero;
		car.GetComponent<Rigidbody>().velocity=Vector3.zero;
		car.GetComponent<Rigidbody>().isKinematic=false;
		GetComponent<CarCameras>().target=car.transform;
		update_target=true;
		un_mute();
	}
	/// <summary>
	/// Draws the showroom for the shown car. A locked car gets a price and BUY, or 'Watch' for
	/// car_number 4. An unlocked car gets colour swatches and Play. Settings is always drawn. A car
	/// counts as unlocked when PlayerPrefs key 'car' plus its number is nonzero.
	/// </summary>
	void show_main_menu(){
		int temp=car.GetComponent<spcification>().price;
		int car_num_menu=car.GetComponent<spcification>().car_number;
		int isUnlocked=PlayerPrefs.GetInt("car"+car_num_menu);
		bool isUnlocked1=false;
		if(isUnlocked==0){
			isUnlocked1=false;
		}else{
			isUnlocked1=true;
			}
		
		
		if(isUnlocked1==false && preBuy==false){ 
				if(car_num_menu==4){
					string watch_text="Watch";
					if(watch==true){
						watch_text="Loading...";
					}
					GUI.DrawTexture(new Rect((Screen.width/2-scale_widht(200)/2),Screen.height/2-scale_height(140+variable_height),scale_widht(200),scale_widht(200)),circle);
					loading_style.normal.textColor=Color.green;
					loading_style.fontSize=w28;
					GUI.Box(new Rect((Screen.width/2-scale_widht(200)/2),Screen.height/2-scale_height(140+variable_height),scale_widht(200),scale_widht(200)),"Watch & \n Get it free",loading_style);
					GUI.DrawTexture(new Rect((Screen.width/2-scale_widht(110)/2),Screen.height/2+scale_height(120-variable_height),scale_widht(110),scale_widht(110)),circle_white_edge);
					if(watch==true){
						loading_style.fontSize=scale_widht(18);
					}
					if(GUI.Button(new Rect((Screen.width/2-scale_widht(110)/2),Screen.height/2+scale_height(120-variable_height),scale_widht(110),scale_widht(110)),watch_text,loading_style)){
							appodeal_show.show_appo=true;
							watch=true;
							preBuy=false;
					}
				}else{
					GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(200)/2,Screen.height/2-scale_height(140+variable_height),scale_widht(200),scale_widht(200)),circle);
					loading_style.normal.textColor=Color.green;
					GUI.Box(new Rect(Screen.width/2-scale_widht(200)/2,Screen.height/2-scale_height(140+variable_height),scale_widht(200),scale_widht(200)),temp+"$",loading_style);
				GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(110)/2,Screen.height/2+scale_height(120-variable_height),scale_widht(110),scale_widht(110)),circle_white_edge);
				if(GUI.Button(new Rect(Screen.width/2-scale_widht(110)/2,Screen.height/2+scale_height(120-variable_height),scale_widht(110),scale_widht(110)),"BUY",loading_style)){
					// BUY only opens the confirm dialog; it records beforehand whether money
					// covers the price.
					if(isLookingCar==false){
						if(PlayerPrefs.GetInt("money")<temp){
						not_enough_money=true;
					}else{
						not_enough_money=false;
					}
						preBuy=true;
					}

					}
				}
			}
			if(preBuy==true){
				if(not_enough_money==false){
				GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(400)/2,Screen.height/2-scale_widht(400)/2,scale_widht(400),scale_widht(400)),circle);
				loading_style.normal.textColor=Color.white;
				loading_style.fontSize=w36;
				GUI.Box(new Rect(Screen.width/2-scale_widht(500)/2,Screen.height/2-scale_widht(600)/2,scale_widht(500),scale_widht(500)),"Do you want to buy \n this car for "+temp+"$?",loading_style);
				loading_style.normal.textColor=Color.green;
				// YES subtracts the price from 'money' and stores the unlock key for this car.
				if(GUI.Button(new Rect(Screen.width/2-scale_widht(300)/2,Screen.height/2+scale_height(10),scale_widht(100),scale_widht(100)),"YES",loading_style)){
					car.GetComponent<spcification>().isBought=true;
					PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")-(temp));
					PlayerPrefs.SetInt("car"+car_num_menu,1);
					preBuy=false;
				}
				loading_style.normal.textColor=Color.red;
				if(GUI.Button(new Rect(Screen.width/2+scale_widht(110)/2,Screen.height/2+scale_height(10),scale_widht(100),scale_widht(100)),"NO",loading_style)){
					preBuy=false;
				}
			}else{
				GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(400)/2,Screen.height/2-scale_widht(400)/2,scale_widht(400),scale_widht(400)),circle);
				loading_style.normal.textColor=Color.white;
				loading_style.fontSize=w36;
				GUI.Box(new Rect(Screen.width/2-scale_widht(500)/2,Screen.height/2-scale_widht(600)/2,scale_widht(500),scale_widht(500)),"Insuffiecent Money",loading_style);
				loading_style.normal.textColor=Color.green;
				if(GUI.Button(new Rect(Screen.width/2-scale_widht(300)/2,Screen.height/2+scale_height(10),scale_widht(100),scale_widht(100)),"OK",loading_style)){
					not_enough_money=false;
					preBuy=false;
				}
				loading_style.normal.textColor=Color.red;
				if(GUI.Button(new Rect(Screen.width/2+scale_widht(110)/2,Screen.height/2+scale_height(10),scale_widht(100),scale_widht(100)),"OK",loading_style)){
					preBuy=false;
					not_enough_money=false;
				}
			}
		}
			if(isUnlocked1==true){
				// Setting car_mat's colour changes the material object itself, so every renderer
				// using it shows the new colour. Left to right, the swatches use palette entries
				// 3, 0, 1, 2, 4, 5 and 6, and i_c records the one picked.
				Material car_mat=car.GetComponent<spcification>().car_mat;
				int dynamic_width=w60;
				int dy_h=h25;

				
				GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(220)-offset_horizantal,dy_h,dynamic_width,dynamic_width),circle_color_edge);
				GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(220)-offset_horizantal,dy_h,dynamic_width,dynamic_width),textures_diff_color[3]);
				if(GUI.Button(new Rect(Screen.width/2-scale_widht(220)-offset_horizantal,dy_h,dynamic_width,dynamic_width),string.Empty, loading_style) ){
					car_mat.color=traffic.colors[3];	i_c=3;	}
				GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(145)-offset_horizantal,dy_h,dynamic_width,dynamic_width),circle_color_edge);
				GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(145)-offset_horizantal,dy_h,dynamic_width,dynamic_width),textures_diff_color[0]);
				if(GUI.Button(new Rect(Screen.width/2-scale_widht(145)-offset_horizantal,dy_h,dynamic_width,dynamic_width),string.Empty, loading_style) ){
					car_mat.color=traffic.colors[0];	i_c=0;	}
				GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(70)-offset_horizantal,dy_h,dynamic_width,dynamic_width),circle_color_edge);
				GUI.DrawTexture(new Rect(Screen.width/2-scale_widht(70)-offset_horizantal,dy_h,dynamic_width,dynamic_width),textures_diff_color[1]);
				if(GUI.Button(new Rect(Screen.width/2-scale_widht(70)-offset_horizantal,dy_h,dynamic_width,dynamic_width),string.Empty, loading_style) ){
					car_mat.color=traffic.colors[1];	i_c=1;	}
				GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(5)-offset_horizantal,dy_h,dynamic_width,dynamic_width),circle_color_edge);
				GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(5)-offset_horizantal,dy_h,dynamic_width,dynamic_width),textures_diff_color[2]);
				if(GUI.Button(new Rect(Screen.width/2+scale_widht(5)-offset_horizantal,dy_h,dynamic_width,dynamic_width),string.Empty, loading_style) ){
					car_mat.color=traffic.colors[2];	i_c=2;	}
				GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(80)-offset_horizantal,dy_h,dynamic_width,dynamic_width),circle_color_edge);
				GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(80)-offset_horizantal,dy_h,dynamic_width,dynamic_width),textures_diff_color[4]);
				if(GUI.Button(new Rect(Screen.width/2+scale_widht(80)-offset_horizantal,dy_h,dynamic_width,dynamic_width),string.Empty, loading_style) ){
					car_mat.color=traffic.colors[4];	i_c=4;	}
				GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(155)-offset_horizantal,dy_h,dynamic_width,dynamic_width),circle_color_edge);
				GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(155)-offset_horizantal,dy_h,dynamic_width,dynamic_width),textures_diff_color[5]);
				if(GUI.Button(new Rect(Screen.width/2+scale_widht(155)-offset_horizantal,dy_h,dynamic_width,dynamic_width),string.Empty, loading_style) ){
					car_mat.color=traffic.colors[5];	i_c=5;	}
				GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(230)-offset_horizantal,dy_h,dynamic_width,dynamic_width),circle_color_edge);
				GUI.DrawTexture(new Rect(Screen.width/2+scale_widht(230)-offset_horizantal,dy_h,dynamic_width,dynamic_width),textures_diff_color[6]);
				if(GUI.Button(new Rect(Screen.width/2+scale_widht(230)-offset_horizantal,dy_h,dynamic_width,dynamic_width),string.Empty, loading_style) ){
					car_mat.color=traffic.colors[6];	i_c=6;}
			}

			GUI.DrawTexture(new Rect(scale_widht(10),Screen.height-scale_height(130),scale_widht(200),h120),rect_menu_rounded);
			loading_style.normal.textColor=Color.white;
			loading_style.fontSize=w28;
			if(GUI.Button (new Rect(scale_widht(10),Screen.height-scale_height(130),scale_widht(200),h120),"SETTINGS",loading_style) ){
			ApplicationModel.show_s=true;
			}

			loading_style.fontSize=w36;
			// Play only appears for unlocked cars, so a run always starts with an owned car.
			if(isUnlocked1==true){
				GUI.DrawTexture(new Rect(Screen.width-scale_widht(210),Screen.height-scale_height(130),scale_widht(200),h120),rect_menu_rounded);
				if(GUI.Button (new Rect(Screen.width-scale_widht(210),Screen.height-scale_height(130),scale_widht(200),h120),"Play",loading_style) ){
					 input_button("play");
				}
			}
	}

	/// <summary>
	/// Creates a child object named 'audio' under the current car with an AudioSource for clip.
	/// Looping sources start at volume 0, playImmediately starts playback, and every source is
	/// fully 3D.
	/// </summary>
	AudioSource CreateAudioSource(AudioClip clip, bool loop, bool playImmediately, Vector3 position){
     GameObject temp0=new GameObject("audio");
        temp0.transform.parent=car.transform;
        temp0.transform.localPosition=position;
        temp0.transform.localRotation = Quaternion.identity;
        temp0.AddComponent(typeof(AudioSource));
        temp0.GetComponent<AudioSource>().clip=clip;
        temp0.GetComponent<AudioSource>().playOnAwake=false;
        if(loop)
            {temp0.GetComponent<AudioSource>().volume=0;
            temp0.GetComponent<AudioSource>().loop=true;}
        else
            {temp0.GetComponent<AudioSource>().loop=false;}

        if(playImmediately)
            temp0.GetComponent<AudioSource>().Play();

        temp0.GetComponent<AudioSource>().spatialBlend=1f; //make 3d sound
        // Horn and overtake sources move under horn_parent and are renamed. The loops that destroy
        // children named 'audio' therefore leave them in place.
        if(clip==horn_sound_clip){
        	temp0.transform.parent=horn_parent.transform;
        	temp0.transform.localPosition=Vector3.zero;
        	temp0.name="horn";
        }
        if(clip==overtake_sound_clip){
        	temp0.transform.parent=horn_parent.transform;
        	temp0.transform.localPosition=Vector3.zero;
        	temp0.name="overtake_sound";
   
        }

        return temp0.GetComponent<AudioSource>();
    }

/// <summary>
/// Tests for any collider within 0.1 of a point offset from the car along world axes, not the car's
/// own axes. checkRow(3, 0.2, 1) probes 3 in x, 0.2 up and 1 in z from the car's position.
/// </summary>
bool checkRow(float x,float y, float z){
Vector3 temp=car.transform.position;
temp.x+=x;
temp.z+=z;
temp.y+=y;
return(Physics.CheckSphere(temp,0.1f));
}
	void Car_setting(){
	}	
	int scale_widht(int input){
		// The division is in integers, so the result is truncated to whole pixels against a
		// 1366-wide reference layout. Example: on a 1920-wide screen, scale_widht(60) gives
		// 1920*60/1366 = 115200/1366 = 84.
		return Screen.width*input/1366;
	}
	int scale_height(int input){
		// This matches the width helper but uses a 730-high reference. Example: on a 1080-high
		// screen, scale_height(50) gives 54000/730 = 73.
		return Screen.height*input/730;
	}
}
