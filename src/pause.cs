using UnityEngine;

public class pause : MonoBehaviour {
	public static pause P;

	public GUIStyle buttonP;
	public Texture2D continuar;
	public Texture2D continuarI; 
	public Texture2D salir;
	public Texture2D salirI;

	bool isPause =false;	
	public Texture2D pauTex;
	public Texture2D pauTexI;
	
	private string idioma;
	// Use this for initialization
	void Awake () {
		P=this;
	}

	void Start () {
		idioma = PlayerPrefs.GetString("idioma");

		if (idioma != "es"){
			pauTex = pauTexI;
			continuar = continuarI;
			salir = salirI;
		}
		
	}
	
	void OnGUI(){
		if (GUI.Button (new Rect(Screen.width/50, Screen.height/50, Screen.width/15.6f, Screen.height/9.75f), string.Empty,buttonP)){
			if(isPause){
				Time.timeScale = 1f;
				isPause= false;
			}else{
				Time.timeScale = 0f;
				isPause= true;
			}
			
			
		}
		if(isPause){
		// The panel is centred: its offset is half its size. On a 1000-pixel-wide screen, x is 500
		// - 152 = 348 and the width is 304.
		GUI.DrawTexture (new Rect(Screen.width/2 - Screen.width/6.58f,Screen.height/2 - Screen.height/13.54f,
			                          Screen.width/3.29f,Screen.height/6.77f),pauTex);
			
			GUI.Label(
				new Rect(Screen.width * 0.3f, Screen.height/1.7f, 
				         Screen.width /8.82f, Screen.height/11.59f),salir);
			// Each button has no style and the same rect as its label, so a click anywhere on the
			// label's image hits the button.
			if (GUI.Button(
				new Rect(Screen.width * 0.3f, Screen.height/1.7f, 
				         Screen.width /8.82f, Screen.height/11.59f), string.Empty,new GUIStyle())){
				// Time.timeScale carries over between scenes, so it is reset before loading.
				// Otherwise the next scene would start frozen.
				Time.timeScale = 1f;
				Application.LoadLevel("selectGame");
				
			}
			
			GUI.Label(
				new Rect(Screen.width * 0.6f, Screen.height/1.7f, 
				         Screen.width/8.82f, Screen.height/11.59f),continuar);
			if (GUI.Button(
				new Rect(Screen.width * 0.6f, Screen.height/1.7f, 
				         Screen.width /8.82f, Screen.height/11.59f), string.Empty,new GUIStyle())){
				Time.timeScale = 1f;
				isPause= false;
			}
		}
	}

	public bool isPaused(){
		return isPause;
	}
}
