// Replacement for the car physics kit's CarCameras: keeps its camera behind and above the target.
using UnityEngine;

public class CarCameras : MonoBehaviour {
	public Transform target;
	public float height=3;
	public float distance=7;

	void LateUpdate(){
		if(!target){
			return;
		}
		transform.position=target.position+target.rotation*new Vector3(0,height,-distance);
		transform.LookAt(target.position+Vector3.up);
	}
}
