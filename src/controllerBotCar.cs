using UnityEngine;

/// <summary>
/// Drives a car nobody else drives: the traffic, and the car shown in the menu. It holds the car in
/// its lane at a cruising velocity (m/s), and takes the car away when it meets a destroyer.
/// game_controller removes it from the player's car and from the rival, so they stay.
/// </summary>
public class controllerBotCar : MonoBehaviour {
	public float velocity=15;

	void Update(){
		Rigidbody body=GetComponent<Rigidbody>();
		body.velocity=transform.forward*velocity;
		body.angularVelocity=Vector3.zero;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name=="destroyer")
		{
			Destroy(gameObject);
		}
	}
}
