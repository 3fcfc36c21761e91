using UnityEngine;

/// <summary>
/// On game_controller.triger: when the current car reaches it, next_part is raised, and
/// update_position moves the next road part and the trigger ahead.
/// </summary>
public class part_triger : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.gameObject==ApplicationModel.car)
		{
			game_controller.next_part=true;
		}
	}
}
