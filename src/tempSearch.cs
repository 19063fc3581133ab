/*
 * Search screen for a place's temperature, shown while showS is true and laid out for the current
 * orientation. Enter, or an invisible button beside the text field, sends the text to
 * apiTemp.FindLocation, adding " Costa Rica" unless it is already there. That chain ends in
 * apiTemp2, which starts getT here while showS is true. getT fetches the reading for a woeid in
 * the unit saved in PlayerPrefs, shows a searching label while it waits, then shows the place and
 * temperature. The static TS points at the instance set in Awake so other components can reach it.
 */
using UnityEngine;
using System.Collections;

public class tempSearch : MonoBehaviour {
	/// <summary>
	/// The last instance to run Awake wins. apiTemp2 reads TS.showS to choose which getT receives
	/// the woeid.
	/// </summary>
	public static tempSearch TS;
	
	public apiTemp api;
	
	private string search = string.Empty;
	private bool show = false;
	private string temp;
	public GUIStyle label;
	private string placePos;
	
	private string url = "http://weather-data.example/gettemp.php?";
	
	public GUIStyle close;
	
	/// <summary>
	/// Besides hiding the screen, false sends woeid results to mainMenu instead of to getT here.
	/// </summary>
	public bool showS = true;
	
	public Texture2D back;
	public Texture2D backI;
	public Texture2D backR;
	public Texture2D backP;
	public Texture2D backIP;
	
	public GUIStyle textfield;
	
	private float y;
	
	public bool dontM = false;
	
	private string grados;
	private string idioma;
	
	private bool showB = false;
	
	void Awake(){
		TS = this;
	}
	
	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		grados = PlayerPrefs.GetString ("grados");
		
		// Any language other than "es" swaps in the English textures. Start runs before the first
		// OnGUI, so the swap happens before any drawing.
		if (idioma != "es"){
			back = backI; 
			backP = backIP;
		}
	}
	
	void OnGUI(){
		
		if (!showS){
			return;
		}
		
		if (orientationConfig.OC.isPort || orientationConfig.OC.isPortUD) {
			portrait();
		} else if (orientationConfig.OC.isLandR || orientationConfig.OC.isLandL) {
			landscape();
		}
	}
	
	void landscape(){
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), back);
		// The top-left close button clears the query and the result and hides the whole screen.
		if (GUI.Button(new Rect(0,0,Screen.width/7.66f,Screen.height/3.8f), string.Empty, close)){
			search = string.Empty;
			show = false;
			showS = false;
			dontM = false;
		}
		// Integer division: for example, 1280 + 720 = 2000 gives a font size of 50.
		textfield.fontSize = (Screen.width + Screen.height) / 40;		
		search = GUI.TextField(new Rect(Screen.width / 8.3f, Screen.height / 1.933f, Screen.width / 1.6f , Screen.height / 11.5f), search, textfield);
		if(Event.current.type == EventType.keyUp){
			if(Event.current.keyCode == KeyCode.KeypadEnter || Event.current.keyCode == KeyCode.Return){
				// The check is case-sensitive and covers only these two spellings, so "Cartago
				// COSTA RICA" still gets the suffix.
				if (!search.Contains("costa rica") && !search.Contains ("Costa Rica")){
					show = false;
					api.FindLocation(search + " Costa Rica");
				}else{
					show = false;
					api.FindLocation (search);
				}
			}
		}
		// An empty GUIStyle draws nothing, which leaves an invisible click area to the right of
		// the field that submits just like Enter.
		if (GUI.Button(new Rect (Screen.width/1.3f, Screen.height / 1.933f, Screen.width/7, Screen.height / 11.5f),string.Empty,new GUIStyle())){
			if (!search.Contains("costa rica") && !search.Contains ("Costa Rica")){
				show = false;
				api.FindLocation(search + " Costa Rica");
			}else{
				show = false;
				api.FindLocation (search);
			}
		}
		
		// showB is set by getT while the request runs and cleared when it answers.
		if (showB){
			if (idioma == "es"){
				GUI.Label(new Rect (Screen.width / 2 - Screen.width / 7.26f, Screen.height / 1.4f, Screen.width / 3.63f, Screen.height / 5.44f), "Buscando...");
			}else{
				GUI.Label(new Rect (Screen.width / 2 - Screen.width / 7.26f, Screen.height / 1.4f, Screen.width / 3.63f, Screen.height / 5.44f), "Searching for...");
			}
		}
		
		if (show){
			showTemp();
		}
	}
	
	void portrait(){
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backP);
		if (GUI.Button(new Rect(0,0,Screen.width/4.79f,Screen.height/6.09f), string.Empty, close)){
			search = string.Empty;
			show = false;
			showS = false;
			dontM = false;
		}
		
		textfield.fontSize = (Screen.width + Screen.height) / 40;
		search = GUI.TextField(new Rect(Screen.width / 15f, Screen.height / 2.1f, Screen.width / 1.48f , Screen.height / 20f), search, textfield);
		if(Event.current.type == EventType.keyUp){
			if(Event.current.keyCode == KeyCode.KeypadEnter || Event.current.keyCode == KeyCode.Return){
				if (!search.Contains("costa rica") && !search.Contains ("Costa Rica")){
					show = false;
					api.FindLocation(search + " Costa Rica");
				}else{
					show = false;
					api.FindLocation (search);
				}
			}
		}
		if (GUI.Button(new Rect (Screen.width/1.32f, Screen.height / 2.1f, Screen.width/5.8f, Screen.height / 20f),string.Empty,new GUIStyle())){
			if (!search.Contains("costa rica") && !search.Contains ("Costa Rica")){
				show = false;
				api.FindLocation(search + " Costa Rica");
			}else{
				show = false;
				api.FindLocation (search);
			}
		}
		
		if (showB){
			if (idioma == "es"){
				GUI.Label(new Rect (Screen.width / 2 - Screen.width / 7.26f, Screen.height / 1.4f, Screen.width / 3.63f, Screen.height / 5.44f), "Buscando...");
			}else{
				GUI.Label(new Rect (Screen.width / 2 - Screen.width / 7.26f, Screen.height / 1.4f, Screen.width / 3.63f, Screen.height / 5.44f), "Searching for...");
			}
		}
		
		if (show){
			showTempP();
		}
	}
	
	/// <summary>
	/// Shows the screen and sets dontM, the reverse of what the close buttons do.
	/// </summary>
	public void open(){
		showS = true;
		dontM = true;
	}
	
	void showTemp(){
		
		
		// Half of width/3.63 is width/7.26, so the box is centred horizontally. Labels inside the
		// group use coordinates relative to the box.
		Rect g2 = new Rect(Screen.width / 2 - Screen.width / 7.26f, Screen.height / 1.4f, Screen.width / 3.63f, Screen.height / 5.44f);
		label.fontSize = (Screen.width + Screen.height) / 80;
		GUI.BeginGroup(g2);
		GUI.DrawTexture(new Rect(0,0,g2.width, g2.height), backR);
		GUI.Label(new Rect(g2.width / 2 - g2.width / 2.3f, g2.height / 30, g2.width / 1.15f, g2.height / 2), placePos, label);	
		label.fontSize = (Screen.width + Screen.height) / 45;		
		GUI.Label(new Rect(g2.width / 2 - g2.width / 2.3f, g2.height / 1.9f, g2.width / 1.15f, g2.height / 2.5f), temp, label);	
		GUI.EndGroup();
	}
	
	void showTempP(){
		
		
		Rect g2 = new Rect(Screen.width / 2 - Screen.width / 4.54f, Screen.height / 1.4f, Screen.width / 2.27f, Screen.height / 8.7f);
		label.fontSize = (Screen.width + Screen.height) / 80;
		GUI.BeginGroup(g2);
		GUI.DrawTexture(new Rect(0,0,g2.width, g2.height), backR);
		GUI.Label(new Rect(g2.width / 2 - g2.width / 2.3f, g2.height / 30, g2.width / 1.15f, g2.height / 2), placePos, label);	
		label.fontSize = (Screen.width + Screen.height) / 45;		
		GUI.Label(new Rect(g2.width / 2 - g2.width / 2.3f, g2.height / 1.9f, g2.width / 1.15f, g2.height / 2.5f), temp, label);	
		GUI.EndGroup();
	}
	
	/// <summary>
	/// grados is read once in Start, so it fixes the unit for every request.
	/// </summary>
	public IEnumerator getT(string w){
		string post_url = "http://weather-data.example/gettemp2.php?woeid=" + w + "&grados=" + grados;
		print (post_url);
		WWW www = new WWW(post_url);
		showB = true;
		yield return www;
		
		if(www.error != null){
			print ("There was an error posting the high score: " + www.error);
			// On error the searching label clears but show stays false, so no result appears.
			showB = false;
		} else {
			print (www.text);
			// The reply is split on '|' into records of five fields. Field 0 becomes temp and
			// field 4 becomes placePos, and the loop leaves the last record shown. For example,
			// "24|a|b|c|Heredia" has 5 parts: at cnt 0 it reads "24" and "Heredia", then cnt
			// becomes 5 and the loop stops. Any record the loop starts must have all five fields.
			string[] all = www.text.Split("|"[0]);
			int cnt = 0;
			while (cnt < all.Length-1){
				temp = all[cnt];
				placePos = all[cnt+4];
				print (placePos);
				cnt += 5;
			}
			showB = false;
			show = true;
			
			
		}
	}
}
