/*
 * Holds shared game state as public static fields. Any code can read or write them without an
 * instance, and they keep their values until something reassigns them or the domain reloads.
 */
using UnityEngine;

public class ApplicationModel {
	/// <summary>
	/// Static fields with no initializer start at their type default: 0 for ints, false for bools.
	/// </summary>
	public static int level;
	public static bool update_car = false;
	public static bool isCrashed = false;
	public static bool replay = false;
	/// <summary>
	/// Starts null. Callers must check for null before use, and Unity's overloaded equality also
	/// reports a destroyed object as null.
	/// </summary>
	public static GameObject car;
	public static GameObject choosed_car;
    public static int choosed_Car_number;
    /// <summary>
    /// Plain ints with no range check. Any code may overwrite these defaults.
    /// </summary>
    public static  int distance_to_destroy_forward = 220;
    public static int distance_to_destroy_back = 30;
    public static int index =0;
	public static bool open_menu = false;
    public static GameObject car_to_destroy;
	public static bool show_s;
	public static bool show_pause_menu;
	public static bool horn = false;
	public static int steering_mode;
	public static bool update_skidmarks = false;
	public static int auto_acc;
	public static bool show_result = false;
	public static int is_left_handed;
	public static bool loading;
	public static bool isOneDirection;
    public static bool menu_3 = true;
    public static int money;
    public static int best;
	public static bool load = true;
	public static bool is_colliding;
    public static int car_number = 1;
	public static bool show_wheel = true;
	public static int part_mode;
    public static bool show_rect_for_brake = false;
    public static bool is_slow_down = false;
    /// <summary>
    /// Declared as int, not bool, so it can hold values other than 0 and 1.
    /// </summary>
    public static int free_or_not = 2;
    public static bool is_updated_part = false;
	public static bool isRacing = false;
	public static bool isRacing_car_finished = false;
	public static bool isWin = false;
	public static bool isInit = false;
	public static bool third_cam = false;
	public static bool update = false;
	public static int menu_level;
	public static bool create_new_car = false;
    /// <summary>
    /// Starts at 0 until written.
    /// </summary>
    public static float angle_between_mini = 0;
    public static float distance_to_mini = 0;
	public static int random_velocity;
    public static bool driver_start = false;



}
