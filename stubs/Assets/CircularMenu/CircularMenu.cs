// Replacement for the circular menu asset: while shown, it draws its items as buttons on a circle
// round center, the first on the left; a pressed item goes to game_controller.input_button.
using UnityEngine;

public class CircularMenu : MonoBehaviour {
	public string[] items=new string[0];
	public game_controller receiver;
	/// <summary>In GUI pixels.</summary>
	public Vector2 center;
	public float radius=80;
	public bool shown;

	public void ShowMenu(bool animate){
		shown=true;
	}

	public void HideMenu(bool animate){
		shown=false;
	}

	void OnGUI(){
		if(!shown){
			return;
		}
		for(int i=0;i<items.Length;i++){
			float angle=Mathf.PI-i*2*Mathf.PI/items.Length;
			Rect button=new Rect(center.x+radius*Mathf.Cos(angle)-50,center.y-radius*Mathf.Sin(angle)-30,100,60);
			if(GUI.Button(button,items[i])){
				receiver.input_button(items[i]);
			}
		}
	}
}
