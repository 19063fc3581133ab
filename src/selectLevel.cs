/*
 * Shows five level buttons; level 1 always opens, the others only when their PlayerPrefs flag
 * reads "yes". A valid click stores the zero-based level and loads the ins scene, and unlocked
 * buttons get the unblock texture.
 */
using UnityEngine;

public class selectLevel : MonoBehaviour {

	public GUIStyle[] button;
	string n2;
	string n3;
	string n4;
	string n5;
	public Texture2D back;
	public Texture2D backI;
	public Texture2D unblock;
	string idioma;
	public GUIStyle close;
	// Use this for initialization
	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		if(idioma!="es"){
			back = backI;
		}
		// Flags are read once at start, so unlocks saved while this screen is open appear only
		// after it reloads.
		n2 = PlayerPrefs.GetString("n2");
		n3 = PlayerPrefs.GetString("n3");
		n4 = PlayerPrefs.GetString("n4");
		n5 = PlayerPrefs.GetString("n5");

	}
	
	void OnGUI () {
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),back);
		for(int i=0;i<button.Length;i++){
			// At 1280 by 720 the caption size is 2000/30 = 66; the array needs at least five
			// styles.
			button[i].fontSize = (Screen.width+Screen.height)/30;
		}
		if(GUI.Button(new Rect(0,0,Screen.width/7.66f,Screen.height/3.8f),string.Empty,close)){
			Application.LoadLevel("selectGame");
		}
		// Buttons are centered at 10, 30, 50, 70 and 90 percent of the width, with half of w/6.4
		// being w/12.8; at width 1280 button 1 spans x 28 to 228.
		if(GUI.Button(new Rect(Screen.width*(0.1f)-Screen.width/12.8f,Screen.height/2-Screen.height/9.6f,Screen.width/6.4f,Screen.height/4.8f),"1",button[0])){
			PlayerPrefs.SetInt("level",0);
			Application.LoadLevel("ins");
		}
		
		if(n2=="yes"){
			button[1].normal.background = unblock;
		}
		// A locked button still draws and takes clicks, but the click does nothing.
		if(GUI.Button(new Rect(Screen.width*(0.3f)-Screen.width/12.8f,Screen.height/2-Screen.height/9.6f,Screen.width/6.4f,Screen.height/4.8f),"2",button[1])){
			if(n2=="yes"){
				PlayerPrefs.SetInt("level",1);
				Application.LoadLevel("ins");
			}
		}
		
		if(n3=="yes"){
			button[2].normal.background = unblock;
		}
		if(GUI.Button(new Rect(Screen.width*(0.5f)-Screen.width/12.8f,Screen.height/2-Screen.height/9.6f,Screen.width/6.4f,Screen.height/4.8f),"3",button[2])){
			if(n3=="yes"){
				PlayerPrefs.SetInt("level",2);
				Application.LoadLevel("ins");
			}
			
		}
		
		
		if(n4=="yes"){
			button[3].normal.background = unblock;
		}
		if(GUI.Button(new Rect(Screen.width*(0.7f)-Screen.width/12.8f,Screen.height/2-Screen.height/9.6f,Screen.width/6.4f,Screen.height/4.8f),"4",button[3])){
			if(n4=="yes"){
				PlayerPrefs.SetInt("level",3);
				Application.LoadLevel("ins");
			}
		}
		if(n5=="yes"){
			button[4].normal.background = unblock;
		}
		if(GUI.Button(new Rect(Screen.width*(0.9f)-Screen.width/12.8f,Screen.height/2-Screen.height/9.6f,Screen.width/6.4f,Screen.height/4.8f),"5",button[4])){
			if(n5=="yes"){
				PlayerPrefs.SetInt("level",4);
				Application.LoadLevel("ins");
			}
		}

	}
}
