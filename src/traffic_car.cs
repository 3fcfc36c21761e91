using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The traffic of a run, on the camera object beside game_controller: recoloured copies of the
/// game's cars, each driven by its controllerBotCar alone, kept flowing in the stretch between the
/// two destroyers that game_controller moves with the car. In Two Way mode the far pair of lanes
/// carries oncoming traffic: x below -2 with right-hand traffic, above -0.5 with left-hand, as
/// On_playing counts the opposite line.
/// </summary>
public class traffic_car : MonoBehaviour {
	public static GUITexture gas;
	public static GUITexture brake;
	public static GUITexture left;
	public static GUITexture right;
	public static GUITexture horn_texture;
	public static GameObject toFollow;
	public Color brown=new Color(0.45f,0.27f,0.1f);
	// In the order of game_controller's HUD colour switch.
	public Color[] colors;
	public int max_cars=8;
	public float min_velocity=12;
	public float max_velocity=22;
	// Traffic starts this far ahead of the player's car, and up to the front destroyer.
	public float min_distance=40;
	float[] rows={3.75f,0.19f,-3.64f,-7};
	List<GameObject> cars=new List<GameObject>();
	game_controller controller;

	void Awake(){
		colors=new Color[]{brown,Color.white,Color.black,Color.red,Color.blue,Color.green,Color.yellow};
		controller=GetComponent<game_controller>();
	}

	public void inicialize_first(){
		replay();
	}

	public void replay(){
		foreach(GameObject car in cars){
			Destroy(car);
		}
		cars.Clear();
	}

	void Update(){
		cars.RemoveAll(car=>car==null);
		if(ApplicationModel.level!=1){
			replay();
		}else if(cars.Count<max_cars){
			add_car();
		}
	}

	void add_car(){
		GameObject model=controller.car_to_show_number[Random.Range(0,controller.car_to_show_number.Length)];
		if(model==ApplicationModel.car){
			return;
		}
		int row=Random.Range(0,rows.Length);
		float z=Random.Range(ApplicationModel.car.transform.position.z+min_distance,controller.destroyer2.transform.position.z-5);
		Vector3 position=new Vector3(rows[row],0.5f,z);
		if(Physics.CheckBox(position,new Vector3(1.5f,0.4f,6))){
			return;
		}
		bool oncoming=false;
		if(ApplicationModel.isOneDirection==false){
			oncoming=ApplicationModel.is_left_handed==0?rows[row]<-2:rows[row]>-0.5f;
		}
		GameObject car=(GameObject)Instantiate(model,position,Quaternion.Euler(0,oncoming?180:0,0));
		car.SetActive(true);
		car.GetComponent<CarDynamics>().SetController("external");
		car.GetComponent<Rigidbody>().isKinematic=false;
		Material car_mat=car.GetComponent<spcification>().car_mat;
		Material paint=Instantiate(car_mat);
		paint.color=colors[Random.Range(0,colors.Length)];
		foreach(Renderer renderer in car.GetComponentsInChildren<Renderer>()){
			if(renderer.sharedMaterial==car_mat){
				renderer.material=paint;
			}
		}
		controllerBotCar bot=car.GetComponent<controllerBotCar>();
		if(!bot){
			bot=car.AddComponent<controllerBotCar>();
		}
		bot.velocity=Random.Range(min_velocity,max_velocity);
		cars.Add(car);
	}
}
