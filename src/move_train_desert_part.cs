/*
 * Moves the object down its local y axis at 35 units per second, and when it touches end resets
 * its x and z to init_place's.
 */
using UnityEngine;

public class move_train_desert_part : MonoBehaviour {
	public GameObject init_place;
	public GameObject end;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector3(0, -1, 0) * Time.deltaTime * 35);

	}


	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == end)
		{
					
			Vector3 temp = gameObject.transform.position;
			// y is left unchanged, so the object keeps its height.
			temp.x = init_place.transform.position.x ;
			temp.z = init_place.transform.position.z ;
			
			gameObject.transform.position = temp;
			
			
		}
	}
}
