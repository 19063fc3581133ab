/*
 * On the first level only, pauses time and shows a synopsis panel in the chosen language until its
 * start button resumes play.
 */
using UnityEngine;

public class nimbusSyn : MonoBehaviour {

	public Texture2D back;

	public string synopsis;
	public string synopsisI;

	public GUIStyle label;

	bool show;
	string idioma;

	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		if(idioma!="es"){
			synopsis = synopsisI;
		}

		if(PlayerPrefs.GetInt("level") == 0){
			// A time scale of 0 freezes time-based movement until the button sets it back to 1.
			Time.timeScale = 0;
			show = true;
		}
	}


	void OnGUI(){
		if(show){
			Rect r = new Rect(Screen.width/2-Screen.width/3.46f,Screen.height/2-Screen.height/3.12f,Screen.width/1.73f,Screen.height/1.56f);
			// Integer division: at 1280 by 720 the font size is 2000/60 = 33.
			label.fontSize = (Screen.width+Screen.height)/60;


			GUI.BeginGroup(r);
			GUI.DrawTexture(new Rect(0,0,r.width,r.height),back);
			
			
			GUI.Label(new Rect(r.width/2-r.width/2.6f,r.height/2-r.height/2.6f,r.width/1.3f,r.height/1.3f),synopsis,label);
			// Both branches act the same; only the button caption differs by language.
			if(idioma == "es"){
				if(GUI.Button(new Rect(r.width/2-Screen.width/10,r.height/1.2f,Screen.width/5,Screen.height/20),"Empezar",label)){
					Time.timeScale = 1;
					show = false;
				}
			}else{
				if(GUI.Button(new Rect(r.width/2-Screen.width/10,r.height/1.2f,Screen.width/5,Screen.height/20),"Start",label)){
					Time.timeScale = 1;
					show = false;
				}
			
			}
			GUI.EndGroup ();
		}
	}
}
