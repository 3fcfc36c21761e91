using UnityEngine;

public class setfalse : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
		// This runs every frame, so the object hides or shows again as soon as the level changes.
		// Only its renderer is switched: an inactive object would get no Update to show it again.
		if(ApplicationModel.level == 1)
		{
			GetComponent<Renderer>().enabled = false;

		}
		else
		{
			GetComponent<Renderer>().enabled = true;
		}
	}
}
