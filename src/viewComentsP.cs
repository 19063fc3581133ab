/*
 * Draws a comment popup beside the mouse with immediate-mode GUI; showC toggles it and mirrors the
 * state into the map control's dont flag, and OnGUI draws it while shown.
 */
using UnityEngine;

public class viewComentsP : MonoBehaviour {

	public  string comentario;
	public string hora;
	public string tiempo;
	public bool show = false;
	private Texture2D fondo;
	public Vector3 pos = new Vector3();
	public GUIStyle close;
	private OnlineMapsControlBase OMCB;
	// Use this for initialization
	private void Start () {
		fondo = Resources.Load("texturacaja2") as Texture2D;
		OMCB = FindObjectOfType(typeof(OnlineMapsControlBase)) as OnlineMapsControlBase;
	}

	/// <summary>
	/// Each call flips show and re-anchors the popup at the current mouse position.
	/// </summary>
	public void showC(){
		show = !show;
		pos = Input.mousePosition;
		if (show) {
			OMCB.dont = true;
		} else {
			OMCB.dont = false;
		}
	}

	private void OnGUI(){
		if(show){
			showComent ();
		}
	}

	private void showComent(){
		// Centred on the mouse, since width/13.38 is half of width/6.69; Screen.height - pos.y
		// flips mouse coordinates (bottom-left origin) into GUI coordinates (top-left).
		Rect ventana = new Rect (pos.x - Screen.width / 13.38f, Screen.height-pos.y, Screen.width / 6.69f, Screen.height / 4.57f);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		
		GUI.BeginGroup(ventana);
		// Integer division, so a 1920x1080 screen gives 3000/90 = 33.
		GUI.skin.label.fontSize = (Screen.width + Screen.height) /90;
		GUI.DrawTexture (new Rect (0,0,ventana.width,ventana.height), fondo);
		GUI.Label (new Rect (ventana.width/2 - ventana.width/3, ventana.height/6, ventana.width/1.5f, ventana.height/5), "Comentario");
		
		GUI.skin.label.fontSize = (Screen.width + Screen.height) /90;
		GUI.Label(new Rect(ventana.width/2 - ventana.width*0.45f, ventana.height/2 - ventana.height*0.45f, ventana.width*0.9f, ventana.height*0.9f), comentario);
		// The close button calls showC, which hides the popup and clears OMCB.dont.
		if (GUI.Button (new Rect (ventana.width - Screen.width/20.48f,ventana.height/10,Screen.width/20.48f,Screen.height/15.36f),string.Empty,close)) {
							showC();
		}
		GUI.EndGroup();
		// Only the colour is restored; alignment and font size stay changed on the shared skin.
		GUI.skin.label.normal.textColor = Color.white;
	}
}
