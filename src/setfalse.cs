using UnityEngine;

public class setfalse : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
		// This runs every frame, so the object hides or shows again as soon as the level changes.
		if(ApplicationModel.level == 1)
		{
			gameObject.SetActive(false);

		}
		else
		{
			gameObject.SetActive(true);
		}
	}
}
