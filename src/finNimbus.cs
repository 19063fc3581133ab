/*
 * Shows the end screen with a button back to game selection, using the English textures unless the
 * language is Spanish.
 */
using UnityEngine;

public class finNimbus : MonoBehaviour {
	public Texture2D back;
	public Texture2D backI;
	public GUIStyle exit;
	public Texture2D exitI;
	string idioma;

	// Use this for initialization
	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		if(idioma!="es"){
			back = backI;
			exit.normal.background = exitI;
		}
	}
	
	void OnGUI () {
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),back);
		// Width w/5.62 is twice w/11.24, so the button is centered horizontally.
		if(GUI.Button(new Rect(Screen.width/2-Screen.width/11.24f,Screen.height/1.2f,Screen.width/5.62f,Screen.height/6.62f),string.Empty,exit)){
			Application.LoadLevel("selectGame");
		}
	}
}
