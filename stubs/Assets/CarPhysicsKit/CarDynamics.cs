// Replacement for the car physics kit's CarDynamics: hands the car to one of its controllers, and
// turns the car after the steering of the controller in charge.
using UnityEngine;

public class CarDynamics : MonoBehaviour {
	public Skidmarks skidmarks;
	/// <summary>The steering input, -1 (left) to 1 (right), set by the controller in charge.</summary>
	public float steer;
	public float maxSteerAngle=12;
	string controller="";

	/// <summary>"mobile" hands the car to MobileCarController, "mouse" to MouseCarController; any
	/// other ("external", or "axis", the keyboard that a phone has not) to neither.</summary>
	public void SetController(string name){
		controller=name;
		GetComponent<MobileCarController>().enabled=name=="mobile";
		GetComponent<MouseCarController>().enabled=name=="mouse";
	}

	void FixedUpdate(){
		if(controller!="mobile" && controller!="mouse"){
			return;
		}
		Rigidbody body=GetComponent<Rigidbody>();
		Vector3 turn=body.angularVelocity;
		turn.y=(steer*maxSteerAngle-Mathf.DeltaAngle(0,transform.eulerAngles.y))*Mathf.Deg2Rad*4;
		body.angularVelocity=turn;
	}
}
