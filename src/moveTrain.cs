/*
 * Moves the object along its local negative y axis, and loops it back to init_place's z when its
 * trigger touches end.
 */
using UnityEngine;

public class moveTrain : MonoBehaviour {
	public GameObject init_place;
	public GameObject end;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime makes this 30 units per second at any frame rate.
		transform.Translate(new Vector3(0, -1, 0) * Time.deltaTime * 30);

	}


	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == end)
		{
					
			Vector3 temp = gameObject.transform.position;
			temp.z = init_place.transform.position.z ;

			gameObject.transform.position = temp;
			

		}
	}

}
