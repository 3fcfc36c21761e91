// Replacement for the car physics kit's MobileCarController: the player's touch controls, read from
// the GUITextures of its buttons. Throttle (full with no touch when Acceleration is AUTO, unless
// braking), brake, steering after ApplicationModel.steering_mode (0 the left and right buttons,
// 1 a touch on the wheel, 2 the tilt), and the handbrake button, which is the horn. In the wheel
// mode it draws the wheel while the driving HUD (the brake button) shows.
using UnityEngine;

public class MobileCarController : MonoBehaviour {
	public TouchButton throttleButton=new TouchButton();
	public TouchButton brakeButton=new TouchButton();
	public TouchButton gearDownButton=new TouchButton();
	public TouchButton handbrakeButton=new TouchButton();
	public TouchButton left=new TouchButton();
	public TouchButton right=new TouchButton();
	public GameObject toFollow;
	public bool smoothInput=true;
	public bool steerAssistance=true;
	public Texture2D steeringWheelTexture;
	public float z_collider;
	public float x_pos;
	/// <summary>The brake input, 0 to 1.</summary>
	public float brake;
	/// <summary>Where the wheel is, in screen pixels from the bottom left: centred between the
	/// centres of the left and right buttons as the example's HUD places them in the wheel mode.</summary>
	public Rect wheel=new Rect(6.11f,20,220,220);

	void Update(){
		bool gas=false,stop=false,to_left=false,to_right=false,horn=false;
		float on_wheel=0;
		foreach(Touch touch in Input.touches){
			gas|=held(throttleButton,touch);
			stop|=held(brakeButton,touch);
			to_left|=held(left,touch);
			to_right|=held(right,touch);
			horn|=held(handbrakeButton,touch);
			if(wheel.Contains(touch.position)){
				on_wheel=Mathf.Clamp((touch.position.x-wheel.x)/wheel.width*2-1,-1,1);
			}
		}
		brake=stop?1:0;
		Drivetrain drivetrain=GetComponent<Drivetrain>();
		drivetrain.throttle=!stop && (gas || ApplicationModel.auto_acc==1)?1:0;
		drivetrain.brake=brake;
		float steer=(to_right?1:0)-(to_left?1:0);
		if(ApplicationModel.steering_mode==1){
			steer=on_wheel;
		}
		if(ApplicationModel.steering_mode==2){
			steer=Mathf.Clamp(Input.acceleration.x*2,-1,1);
		}
		GetComponent<CarDynamics>().steer=steer;
		ApplicationModel.horn=horn;
	}

	void OnGUI(){
		if(ApplicationModel.steering_mode==1 && shown(brakeButton)){
			GUI.DrawTexture(new Rect(wheel.x,Screen.height-wheel.y-wheel.height,wheel.width,wheel.height),steeringWheelTexture);
		}
	}

	bool held(TouchButton button,Touch touch){
		return shown(button) && button.texture.HitTest(touch.position);
	}

	bool shown(TouchButton button){
		return button.texture && button.texture.enabled && button.texture.gameObject.activeInHierarchy;
	}
}

[System.Serializable]
public class TouchButton {
	public GUITexture texture;
}
