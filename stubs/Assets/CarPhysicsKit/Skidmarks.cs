// Replacement for the car physics kit's Skidmarks: the marks are the renderer's work, so it holds
// nothing.
using UnityEngine;

public class Skidmarks : MonoBehaviour {
}
