using UnityEngine;

/// <summary>
/// On the finish of a race (the trigger named "finish"): the player's car crossing it wins unless
/// the rival finished first, and the run ends to the results as a crash does.
/// </summary>
public class finish_line : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.gameObject==ApplicationModel.car && ApplicationModel.isCrashed==false)
		{
			ApplicationModel.isWin=!ApplicationModel.isRacing_car_finished;
			ApplicationModel.isCrashed=true;
		}
	}
}
