/*
 * Shows a closable message panel while show is set; the static ND lets other scripts set message
 * and show.
 */
using UnityEngine;

public class noData : MonoBehaviour {

	public static noData ND;

	public Texture2D back;
	public GUIStyle cerrar;
	public GUIStyle label;

	public string message;

	public bool show;

	void Awake(){
		ND = this;
	}

	void OnGUI(){
		if(!show){
			return;
		}
		label.fontSize = (Screen.width+Screen.height)/75;
		Rect r = new Rect(Screen.width/2-Screen.width/3,Screen.height/2-Screen.height/3,Screen.width/1.5f,Screen.height/1.5f);
		
		
		GUI.BeginGroup(r);
		GUI.DrawTexture(new Rect(0,0,r.width,r.height),back);
		
		
		GUI.Label(new Rect(r.width/2-r.width/2.6f,r.height/2-r.height/2.6f,r.width/1.3f,r.height/1.3f),message,label);
		
		// Inside the group, x is the panel width minus the button width, so the close button sits
		// flush in the top-right corner.
		if(GUI.Button(new Rect(r.width-Screen.width/20.48f,0f,Screen.width/20.48f,Screen.height/15.36f),string.Empty,cerrar)){
			show = false;
		}
		
		
		
		
		GUI.EndGroup ();
	}

	

}
