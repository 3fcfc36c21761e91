// Replacement for the car physics kit's Drivetrain: drives the car's Rigidbody along its forward axis
// from throttle and brake against drag, so that the top speed follows maxPower.
using UnityEngine;

public class Drivetrain : MonoBehaviour {
	/// <summary>Inputs, 0 to 1, set by the car's controller.</summary>
	public float throttle,brake;
	public float maxPower=300;
	public float maxRPM=7000;
	public float rpm;
	/// <summary>Forward speed in m/s.</summary>
	public float velo;
	public int gear=2;
	public bool automatic=true;
	public bool autoReverse=true;
	public float drag=0.003f;
	public float brakeDeceleration=20;

	void FixedUpdate(){
		Rigidbody body=GetComponent<Rigidbody>();
		Vector3 forward=transform.forward;
		float v=Vector3.Dot(body.velocity,forward);
		v+=(throttle*maxPower/50-drag*v*Mathf.Abs(v))*Time.deltaTime;
		float stop=brake*brakeDeceleration*Time.deltaTime;
		v=v>0?Mathf.Max(0,v-stop):Mathf.Min(0,v+stop);
		body.velocity=forward*v;
		velo=v;
		rpm=Mathf.Min(maxRPM,1000+Mathf.Abs(v)*120);
	}
}
