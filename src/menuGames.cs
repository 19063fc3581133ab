/*
 * Draws the game menu as a full-screen image with invisible buttons: a top-left close returning to
 * the main menu and three full-height columns that each load a scene.
 */
using UnityEngine;

public class menuGames : MonoBehaviour {
	public Texture2D back;
	public Texture2D backI;
	string idioma;
	public GUIStyle close;

	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		if(idioma!="es"){
			back = backI;
		}
	}

	void OnGUI(){
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),back);
		if(GUI.Button(new Rect(0,0,Screen.width/7.66f,Screen.height/3.8f),string.Empty,close)){
			Application.LoadLevel("main_menu");
		}
		if(GUI.Button(new Rect(0,Screen.height/4f,Screen.width/3.01f,Screen.height),string.Empty,new GUIStyle())){
			Application.LoadLevel("trivia");
		}
		// Width w/3.05 is twice w/6.1, so this column is centered; the next one ends flush with
		// the right edge.
		if(GUI.Button(new Rect(Screen.width/2-Screen.width/6.1f,0f,Screen.width/3.05f,Screen.height),string.Empty,new GUIStyle())){
			Application.LoadLevel("selectlevel");
		}
		if(GUI.Button(new Rect(Screen.width-Screen.width/3.01f,0f,Screen.width/3.01f,Screen.height),string.Empty,new GUIStyle())){
			Application.LoadLevel("insA");
		}
	}
}
