/*
 * Shows a remote alert message behind a button, in a full-screen scrollable panel laid out for
 * portrait or landscape. Start loads the stored alert and viewed flag, waits for the main menu,
 * then runs get(), which fetches the current alert and decides whether the button appears. Each
 * OnGUI frame goes to landscape() or portrait() by the orientation flags, and a press there opens
 * showI() or showIP(). Opening and closing the panel toggle flags on extendFore and tempSearch.
 * The viewed flag is kept in PlayerPrefs, so an unopened alert keeps its button across launches.
 */
using UnityEngine;
using System.Collections;

public class showAlertM : MonoBehaviour
{
		private string url = "http://alerts.example/weather/getalert.php";
		
		public static showAlertM SAM;
		private string mensaje;
		/// <summary>
		/// show makes the alert button visible; show2 means the panel has been opened.
		/// </summary>
		private bool show;
		private bool show2;
		public Texture2D fondo;
		public Texture2D fondoI;
		public Texture2D fondoP;
		public Texture2D fondoIP;
		public GUIStyle button;
		public GUIStyle thumbScroll;
		public GUIStyle backScroll;
		private string viewed = string.Empty;
		private string idioma;
		
		public GUIStyle label;
		public GUIStyle close;
	
		private Vector2 scrollpos = Vector2.zero;
		
		public bool hide;
		
		
    	void Awake (){
    		// Assigned in Awake, so other scripts can already reach this instance through SAM in
    		// their own Start.
    		SAM = this;
    	}
    	
    	IEnumerator Start(){
    		idioma = PlayerPrefs.GetString("idioma");
    		// Any language other than "es" swaps both backgrounds, the portrait one included, for
    		// their alternative textures.
    		if (idioma != "es"){
    			fondo = fondoI;
    			fondoP = fondoIP;
    		}
		    // Fresh styles replace any set in the Inspector; showI and showIP later size them and
		    // install them as the skin's vertical scrollbar.
		    thumbScroll = new GUIStyle();
		    backScroll = new GUIStyle();
		    thumbScroll.normal.background = Resources.Load("scrolls") as Texture2D;
		    backScroll.normal.background = Resources.Load("scrollb") as Texture2D;
    		mensaje = PlayerPrefs.GetString("alert");
    		viewed = PlayerPrefs.GetString("viewed");
    		// Polls once per frame until the main menu reports ready, and only then starts the
    		// download.
    		while (!mainMenu.MM.isReady){
    			yield return 0;
    		}
    		StartCoroutine(get());
    	}
    	
		IEnumerator get() {
			WWW www = new WWW(url);
			yield return www; // Wait until the download is done
			if (www.error != null)
			{
				print (www.error);
			}
			else
			{
				// Only the first '|'-separated piece is used, as the alert text.
				string[] all = www.text.Split("|"[0]);
				// A new, non-empty alert resets viewed to "no" in memory and storage and stores
				// the text. An unchanged or empty one shows the button only if the stored alert
				// was never opened. Either way, mensaje then takes the fetched text.
				if (all[0] != mensaje && all[0] != string.Empty){
					viewed = "no";
					show = true;
					PlayerPrefs.SetString("viewed", "no");
					PlayerPrefs.SetString("alert", all[0]);
				}
				else if (viewed == "no"){
					show = true;
				}
				mensaje = all[0];
			}
		}
		
		void OnGUI(){
			// Negative depth puts this GUI in front of GUI drawn at a higher depth.
			GUI.depth = -1;
			if (hide){
				return;
			}
			// When no orientation flag is set, nothing is drawn this frame.
			if (orientationConfig.OC.isPort || orientationConfig.OC.isPortUD){
				portrait();
			}
			else if (orientationConfig.OC.isLandR || orientationConfig.OC.isLandL){
				landscape();
			}
		}
		
		void landscape(){
			if (show){
				// GUI.Button is evaluated first, so the button is drawn every frame while show is
				// set. The !show2 check only keeps later presses from repeating the opening steps.
				if (GUI.Button(new Rect(Screen.width/1.25f, Screen.height/1.15f, Screen.width/13.06f, Screen.height/8.16f), string.Empty, button) && !show2){
					show2 = true;
					extendFore.EF.show = false;
					tempSearch.TS.dontM = true;
    				PlayerPrefs.SetString("viewed", "yes");
				}
				if (show2){
					showI();
				}
			}
		}
		
		void portrait(){
			if (show){
				// Same as landscape, but the width and height divisors are swapped for the upright
				// screen.
				if (GUI.Button(new Rect(Screen.width/1.25f, Screen.height/1.1f, Screen.width/8.16f, Screen.height/13.06f), string.Empty, button) && !show2){
					show2 = true;
					extendFore.EF.show = false;
					tempSearch.TS.dontM = true;
    				PlayerPrefs.SetString("viewed", "yes");
				}
				if (show2){
					showIP();
				}
			}
		}
		
		void showI(){
			Rect rc = new Rect(0,0, Screen.width, Screen.height);

			    GUI.BeginGroup(rc); 
			    
				GUI.DrawTexture(new Rect(0,0, rc.width, rc.height), fondo);
			
				// Closing clears show, which also hides the button, and restores the extendFore
				// and tempSearch flags set on opening.
				if (GUI.Button(new Rect(0, 0, Screen.width/7.66f, Screen.height/3.8f), string.Empty, close)){
					show = false;
					extendFore.EF.show = true;
					tempSearch.TS.dontM = false;
				}
				
			    // Integer division: on a 1024x768 screen, 1792/60 gives a font size of 29.
			    label.fontSize = (Screen.width + Screen.height)/60;
			    
			    // Reserves a layout rect sized for the message at 86% of the width. Its height
			    // becomes the scroll content height, so long messages scroll.
			    Rect content = GUILayoutUtility.GetRect(new GUIContent(mensaje), "label", GUILayout.Width(rc.width*0.86f));
			    
			    backScroll.fixedHeight = rc.height*0.48f;
				backScroll.fixedWidth = 9f;
			    thumbScroll.fixedHeight = 18f;
				thumbScroll.fixedWidth = 18f;
			    
			    // Overflow offsets move the drawn track and thumb sideways without changing their
			    // layout size.
			    backScroll.overflow = new RectOffset(5, -5, 0, 0);
			    thumbScroll.overflow = new RectOffset(10, -10, 0, 0);
				// These assignments change the shared GUI.skin, so they affect every vertical
				// scrollbar drawn with it afterwards.
				GUI.skin.verticalScrollbar = backScroll;
				GUI.skin.verticalScrollbarThumb = thumbScroll;
		        // The view starts at 6.5% of the width (w/2 - 0.435w) and is 87% wide, so it is
		        // centred. The content is 86% wide, so only vertical scrolling is needed.
		        scrollpos = GUI.BeginScrollView(
		                    new Rect(rc.width/2-rc.width*0.435f,rc.height/2.35f,rc.width*0.87f,rc.height*0.48f), scrollpos, // rect(left, top, width, height)
		                    new Rect(0, 0, rc.width*0.86f, content.height)); //rect(left, top, width, height) position of content rectangle
		 
		        	GUI.Label(content, mensaje, label);
		 
		        GUI.EndScrollView();
		        // Label text turns white for the link caption below and is set back to black
		        // before the group ends.
		        GUI.skin.label.normal.textColor = Color.white;
		        
		        // The button has an empty style, so it is invisible; the label drawn afterwards on
		        // the same rect gives it its text. Pressing it closes the panel before opening the
		        // link.
		        if (GUI.Button(new Rect(rc.width/2-Screen.width/10, rc.height/1.09f, Screen.width/5, Screen.height/20),string.Empty, new GUIStyle())){
		        	show = false;
					extendFore.EF.show = true;
					tempSearch.TS.dontM = false;
					Application.OpenURL("http://www.meteo-institute.example/alertas/");
				}
				GUI.skin.label.fontSize = (Screen.width + Screen.height)/60;
				if (idioma == "es"){
					GUI.Label(new Rect(rc.width/2-Screen.width/10, rc.height/1.09f, Screen.width/5, Screen.height/20), "Leer Mas...");
				}else{
					GUI.Label(new Rect(rc.width/2-Screen.width/10, rc.height/1.09f, Screen.width/5, Screen.height/20), "Read More...");
				}
		        GUI.skin.label.normal.textColor = Color.black;
			GUI.EndGroup();
		}
		
		/// <summary>
		/// Portrait copy of showI that differs only in its background texture and close button
		/// size.
		/// </summary>
		void showIP(){
			Rect rc = new Rect(0,0, Screen.width, Screen.height);

			    GUI.BeginGroup(rc); 
			    
				GUI.DrawTexture(new Rect(0,0, rc.width, rc.height), fondoP);
			
				if (GUI.Button(new Rect(0, 0, Screen.width/4.79f, Screen.height/6.09f), string.Empty, close)){
					show = false;
					extendFore.EF.show = true;
					tempSearch.TS.dontM = false;
				}
				
			    label.fontSize = (Screen.width + Screen.height)/60;
			    
			    Rect content = GUILayoutUtility.GetRect(new GUIContent(mensaje), "label", GUILayout.Width(rc.width*0.86f));
			    
			    backScroll.fixedHeight = rc.height*0.48f;
				backScroll.fixedWidth = 9f;
			    thumbScroll.fixedHeight = 18f;
				thumbScroll.fixedWidth = 18f;
			    
			    backScroll.overflow = new RectOffset(5, -5, 0, 0);
			    thumbScroll.overflow = new RectOffset(10, -10, 0, 0);
				GUI.skin.verticalScrollbar = backScroll;
				GUI.skin.verticalScrollbarThumb = thumbScroll;
		        scrollpos = GUI.BeginScrollView(
		                    new Rect(rc.width/2-rc.width*0.435f,rc.height/2.35f,rc.width*0.87f,rc.height*0.48f), scrollpos, // rect(left, top, width, height)
		                    new Rect(0, 0, rc.width*0.86f, content.height)); //rect(left, top, width, height) position of content rectangle
		 
		        	GUI.Label(content, mensaje, label);
		 
		        GUI.EndScrollView();
		        GUI.skin.label.normal.textColor = Color.white;
		        
		        if (GUI.Button(new Rect(rc.width/2-Screen.width/10, rc.height/1.09f, Screen.width/5, Screen.height/20),string.Empty, new GUIStyle())){
		        	show = false;
					extendFore.EF.show = true;
					tempSearch.TS.dontM = false;
					Application.OpenURL("http://www.meteo-institute.example/alertas/");
				}
				GUI.skin.label.fontSize = (Screen.width + Screen.height)/60;
				if (idioma == "es"){
					GUI.Label(new Rect(rc.width/2-Screen.width/10, rc.height/1.09f, Screen.width/5, Screen.height/20), "Leer Mas...");
				}else{
					GUI.Label(new Rect(rc.width/2-Screen.width/10, rc.height/1.09f, Screen.width/5, Screen.height/20), "Read More...");
				}
		        GUI.skin.label.normal.textColor = Color.black;
			GUI.EndGroup();
		}
}
