// Replacement for the car physics kit's MouseCarController, here the rival's driver: keeps the lane
// targets d1..d4 at the lane centres follow_offset ahead, steers toward target_1 and holds
// random_velocity m/s; brake(f) slows the car until Continue_motion().
using UnityEngine;

public class MouseCarController : MonoBehaviour {
	public Transform target_1;
	public GameObject d1,d2,d3,d4;
	public float follow_offset=13;
	public float random_velocity=30;
	/// <summary>The car's length.</summary>
	public float z_size;
	public bool isRacingCar;
	float brake_input;

	void Start(){
		d1=lane_target(d1);
		d2=lane_target(d2);
		d3=lane_target(d3);
		d4=lane_target(d4);
	}

	GameObject lane_target(GameObject d){
		if(!d){
			d=new GameObject("lane target");
			d.transform.parent=transform;
		}
		return d;
	}

	void Update(){
		Vector3 p=transform.position;
		d1.transform.position=new Vector3(3.75f,p.y,p.z+follow_offset);
		d2.transform.position=new Vector3(0.19f,p.y,p.z+follow_offset);
		d3.transform.position=new Vector3(-3.64f,p.y,p.z+follow_offset);
		d4.transform.position=new Vector3(-7,p.y,p.z+follow_offset);
		if(target_1){
			Vector3 to=target_1.position-p;
			CarDynamics dynamics=GetComponent<CarDynamics>();
			float angle=Mathf.DeltaAngle(transform.eulerAngles.y,Mathf.Atan2(to.x,to.z)*Mathf.Rad2Deg);
			dynamics.steer=Mathf.Clamp(angle/dynamics.maxSteerAngle,-1,1);
		}
		Drivetrain drivetrain=GetComponent<Drivetrain>();
		drivetrain.throttle=brake_input==0 && drivetrain.velo<random_velocity?1:0;
		drivetrain.brake=Mathf.Max(brake_input,drivetrain.velo>random_velocity+2?0.3f:0);
	}

	public void brake(float force){
		brake_input=force;
	}

	public void Continue_motion(){
		brake_input=0;
	}
}
