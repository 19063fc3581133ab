using UnityEngine;

/// <summary>
/// Second footer (Test scene): shows a station's temperature and rainfall charts that showInfo
/// loads, with a loading cover while they come.
/// </summary>
public class footer2 : MonoBehaviour {
	public static footer2 F2;
	public bool isLoading;
	public Texture2D back;
	public Texture2D backI;
	public Texture2D cargandoT;
	public Texture2D cargandoTI;
	public GUIStyle close;
	Texture2D temp;
	Texture2D prec;
	string idioma;

	void Awake(){
		F2 = this;
	}

	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		if(idioma != "es"){
			back = backI;
			cargandoT = cargandoTI;
		}
	}

	public void setGraf(Texture2D t, Texture2D p){
		temp = t;
		prec = p;
		isLoading = false;
	}

	void OnGUI () {
		GUI.depth = 1;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),back);
		// The charts are drawn one above the other in the right-hand panel, where the cover
		// sits while they load.
		Rect r1 = new Rect(Screen.width/1.48f,Screen.height/4.3f,Screen.width/3.4f,Screen.height/3.2f);
		Rect r2 = new Rect(Screen.width/1.48f,Screen.height/1.72f,Screen.width/3.4f,Screen.height/3.2f);
		if(isLoading){
			GUI.DrawTexture(new Rect(r1.x,r1.y,r1.width,r2.y+r2.height-r1.y),cargandoT);
		}else if(temp && prec){
			GUI.DrawTexture(r1,temp);
			GUI.DrawTexture(r2,prec);
		}
		if(GUI.Button(new Rect(0,0,Screen.width/7.66f,Screen.height/3.8f),string.Empty,close)){
			Application.LoadLevel("main_menu");
		}
	}
}
