// Replacement for the car physics kit's Axles: the grip factors of the front and rear axle.
using UnityEngine;

public class Axles : MonoBehaviour {
	public Axle frontAxle=new Axle();
	public Axle rearAxle=new Axle();
}

[System.Serializable]
public class Axle {
	public float sidewaysGripFactor=1;
	public float forwardGripFactor=1;
}
