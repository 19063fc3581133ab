using UnityEngine;

/// <summary>
/// Same pause overlay as pause, with its own button and panel sizes; each button lies over its
/// label.
/// </summary>
public class pause1 : MonoBehaviour {
	public static pause1 P;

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
		// This button is larger than the one in pause: width/13.91 by height/8.51.
		if (GUI.Button (new Rect(Screen.width/50, Screen.height/50, Screen.width/13.91f, Screen.height/8.51f), string.Empty,buttonP)){
			if(isPause){
				Time.timeScale = 1f;
				isPause= false;
			}else{
				Time.timeScale = 0f;
				isPause= true;
			}
			
			
		}
		if(isPause){
		// The panel is centred, since each offset is half the panel size. On a 1000 by 600 screen
		// it spans x 351 to 649.
		GUI.DrawTexture (new Rect(Screen.width/2 - Screen.width/6.7f,Screen.height/2 - Screen.height/15.08f,
			                          Screen.width/3.35f,Screen.height/7.54f),pauTex);
			
			GUI.Label(
				new Rect(Screen.width * 0.3f, Screen.height/1.7f, 
				         Screen.width/7.03f, Screen.height/6.89f),salir);
			if (GUI.Button(
				new Rect(Screen.width * 0.3f, Screen.height/1.7f, 
				         Screen.width/7.03f, Screen.height/6.89f), string.Empty,new GUIStyle())){
				// The time scale is reset before the scene load so that "selectGame" does not
				// start paused.
				Time.timeScale = 1f;
				Application.LoadLevel("selectGame");
				
			}
			
			GUI.Label(
				new Rect(Screen.width * 0.53f, Screen.height/1.7f, 
				         Screen.width/6.06f, Screen.height/7.07f),continuar);
			// Continue starts at 53% of the screen width and is wider than exit, matching the size
			// of its label.
			if (GUI.Button(
				new Rect(Screen.width * 0.53f, Screen.height/1.7f, 
				         Screen.width/6.06f, Screen.height/7.07f), string.Empty,new GUIStyle())){
				Time.timeScale = 1f;
				isPause= false;
			}
		}
	}

	public bool isPaused(){
		return isPause;
	}
}
