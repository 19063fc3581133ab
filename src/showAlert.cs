/*
 * Draws a modal alert over the map showing mensaje. showIn shows the alert and sets OMCB.dont. The
 * close button hides it and clears OMCB.dont. OnGUI draws only while the alert is shown. Start
 * loads the background, close and scrollbar textures from Resources, finds the map control and
 * reads the "idioma" preference, which picks Spanish or English text. The panel has a title, a
 * scrolling message, a link that opens an external site and a close button.
 */
using UnityEngine;

public class showAlert : MonoBehaviour {
	public string mensaje;
	private bool show = false;
	private Texture2D fondo;
	public GUIStyle cerrar;
	
	private OnlineMapsControlBase OMCB;
	
	public GUIStyle thumbScroll;
	public GUIStyle backScroll;
	
	private string idioma;
	//para el Scroll
	private Vector2 scrollpos = Vector2.zero;
	// Use this for initialization
	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		
		thumbScroll = new GUIStyle();
		backScroll = new GUIStyle();
		
		
		thumbScroll.normal.background = Resources.Load("scrolls") as Texture2D;
		backScroll.normal.background = Resources.Load("scrollb") as Texture2D;
		
		fondo =  Resources.Load("texto") as Texture2D; 
		cerrar = new GUIStyle();
		cerrar.normal.background = Resources.Load("cerrar") as Texture2D;
		
		// showIn uses OMCB, so Start must have run and found a map control before showIn is
		// called.
		OMCB = FindObjectOfType(typeof(OnlineMapsControlBase)) as OnlineMapsControlBase;
		
	}
	
	public void showIn(){
		show = true;
		OMCB.dont = true;
	}
	
	void OnGUI(){
		if(show){
			showI();
		}
		
		
	}
	void showI(){	
		// The panel is centred. On a 1000 by 700 screen it is at x 300, y 250 and measures 400 by
		// 200.
		Rect position = new Rect(Screen.width / 2 - (Screen.width/5), Screen.height / 2-(Screen.height/7), Screen.width / 2.5f ,Screen.height/3.5f);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.BeginGroup (position);
		// Integer division is used. On 1000 by 700, the title size is 1700/70 = 24, and the
		// message size below is 1700/80 = 21.
		GUI.skin.label.fontSize = (Screen.width + Screen.height)/70;
		GUI.DrawTexture (new Rect(0,0,position.width, position.height),fondo);
		if(idioma == "es"){
			GUI.Label (
				new Rect(position.width /4, position.height /100, 
				         position.width /2, position.height /5),"Alerta");}
		else{
			GUI.Label (
				new Rect(position.width /4, position.height /100, 
				         position.width /2, position.height /5),"Alert");
		}
		GUI.skin.label.fontSize = (Screen.width + Screen.height)/80;		
		// The message height is measured at 90% of the panel width. That height becomes the scroll
		// content height, so long messages scroll inside the half-height view.
		Rect Ptexto = GUILayoutUtility.GetRect(new GUIContent(mensaje), "label", GUILayout.Width(position.width * 0.9f));
		
		backScroll.fixedHeight = position.height*.5f;
		backScroll.fixedWidth = 9;
		
		thumbScroll.fixedHeight = 18;
		thumbScroll.fixedWidth = 18;
		
		backScroll.overflow = new RectOffset(5, -5, 0, 0);
		thumbScroll.overflow = new RectOffset(10, -10, 0, 0);
		
		// These styles are assigned to the current GUI.skin, so GUI drawn after this uses the same
		// scrollbars.
		GUI.skin.verticalScrollbar = backScroll;
		GUI.skin.verticalScrollbarThumb = thumbScroll;
		
		scrollpos = GUI.BeginScrollView(new Rect(position.width/2 - position.width * 0.45f, 
		                                         position.height/2- position.height*0.3f,
		                                         position.width * 0.95f, position.height*.5f), 
		                                scrollpos, new Rect(0,0, position.width * 0.9f, Ptexto.height));
		
		
		GUI.Label(Ptexto, mensaje);
		
		
		GUI.EndScrollView();
		
		GUI.skin.label.normal.textColor = Color.blue;	
		// The button is half as wide as its label, width/10 against width/5, and both are centred
		// on the same point.
		if(GUI.Button ( new Rect(position.width/2 - (Screen.width/20), position.height/1.4f, 
		                         Screen.width/10, Screen.height/20),string.Empty,new GUIStyle())){
			Application.OpenURL("http://www.weather-institute.example");
			
		}
		
		if(idioma == "es"){
		GUI.Label (new Rect(position.width/2 - (Screen.width/10), position.height/1.4f, 
		                    Screen.width/5, Screen.height/20),"Leer Mas...");}
		else{
			GUI.Label (new Rect(position.width/2 - (Screen.width/10), position.height/1.4f, 
			                    Screen.width/5, Screen.height/20),"Read More...");
		}
		// Only the text colour is reset. The alignment and font size set above stay on
		// GUI.skin.label.
		GUI.skin.label.normal.textColor = Color.black;	
		GUI.EndGroup();
		
		
		
		// The close button is outside the group, so it uses screen coordinates. On 1000 by 700 it
		// sits at x 658, y 245, near the panel's top right corner.
		if(GUI.Button ( new Rect(Screen.width/1.52f, Screen.height/2.85f, 
		                         Screen.width/20.48f, Screen.height/15.36f),string.Empty,cerrar)){
			show=false;
			
			OMCB.dont = false;
		}
	}
}
