using UnityEngine;

/// <summary>
/// Each car's data: engine sounds, top speed (km/h) and steering for the menu bars, price, number
/// and paint. A car marked bought is unlocked ("car" + number), which is how the first car is had
/// without money.
/// </summary>
public class spcification : MonoBehaviour {
	public AudioClip engineThrottle;
	public AudioClip no_engineThrottle;
	public int max_speed;
	public int steering;
	public int car_number;
	public int price;
	public bool isBought;
	public Material car_mat;

	void Awake(){
		if(isBought){
			PlayerPrefs.SetInt("car"+car_number,1);
		}
	}
}
