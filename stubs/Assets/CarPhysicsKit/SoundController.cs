// Replacement for the car physics kit's SoundController: engine sound is the device's work, so it
// only holds its switches.
using UnityEngine;

public class SoundController : MonoBehaviour {
	public bool enable;
	public bool inicilize_sounds;
}
