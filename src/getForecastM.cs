/*
 * Shows a popup for one marine area set up by marineCR. showF toggles show at the current mouse
 * position and sets the map control's dont flag while the popup is open. OnGUI draws the popup
 * each frame while show is true, and its close button clears both. The text comes from the infoM
 * in all and sits in a scroll view whose scrollbar styles Start loads from resources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class getForecastM : MonoBehaviour {
	public bool show;
	public string areaM;
	public string dia;
	public string tarde;
	public string noche;
	public string min;
	public string max;
	public Texture2D fondo;
	public GUIStyle button;
	public GUIStyle cerrar;
	public Font f;
	public int id;
	private string url="http://weather-feed.example/imn/getforec.php?";
	private string url2="http://weather-feed.example/imn/getactci.php?";
	public List<string> forecast= new List<string>();
	public List<string> actual= new List<string>();
	public Vector3 pos = new Vector3();
	private OnlineMapsControlBase OMCB;
	public infoM all;
	public GUIStyle thumbScroll;
	public GUIStyle backScroll;
	private Vector2 scrollpos=Vector2.zero;
	void Start () {
		thumbScroll = new GUIStyle();
		backScroll = new GUIStyle();
		thumbScroll.normal.background = Resources.Load ("scrolls") as Texture2D;
		backScroll.normal.background = Resources.Load ("scrollb") as Texture2D;
		// Found once here; showF and the close button both use it.
		OMCB = FindObjectOfType (typeof(OnlineMapsControlBase)) as OnlineMapsControlBase;
	}
	public void showF(){
		// Captured only on toggle, so the popup stays where it was opened.
		pos = Input.mousePosition;
		show = !show;
		if(show){
			OMCB.dont = true;
		}else{
			OMCB.dont = false;
		}
	}
	void OnGUI(){
		if(show){
			showFore();
		}
	}
	void showFore(){
		GUI.skin.font = f;
		// Mouse y counts up from the bottom and GUI y down from the top, hence Screen.height minus
		// pos.y; width/10.28 is half of width/5.14, which centres the box on the click.
		Rect forecast = new Rect(pos.x-Screen.width/10.28f, Screen.height-pos.y, Screen.width/5.14f, Screen.height/3.51f);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.BeginGroup(forecast);
		GUI.skin.label.fontSize = (Screen.width + Screen.height )/70;
		button.fontSize = (Screen.width + Screen.height)/100;
		GUI.DrawTexture(new Rect(0,0,forecast.width,forecast.height), fondo);
		if(GUI.Button (new Rect(forecast.width - Screen.width/20.48f,forecast.height/10,Screen.width/20.48f,Screen.height/15.36f), string.Empty, cerrar)){
			show = !show;
			OMCB.dont = false;
		}
		string allForecast = "Condicion"+"\n"+all.condicion+"\n\nViento(kt): "+ all.viento+"\n\nOleaje(ft): "+all.oleaje+"\n\nTemp: "+all.temperatura+" C";
		// Measures the text at the given width so the scroll view's content is exactly as tall as
		// the text.
		Rect messRect = GUILayoutUtility.GetRect(new GUIContent(allForecast), "label", GUILayout.Width(forecast.width/1.21f));

		backScroll.fixedHeight = forecast.height/1.45f;
		backScroll.fixedWidth = 9;
		thumbScroll.fixedHeight = 18;
		thumbScroll.fixedWidth = 18;
		// Negative right overflow shifts the drawn bar and thumb sideways without resizing their
		// area.
		backScroll.overflow = new RectOffset(5,-5,0,0);
		thumbScroll.overflow = new RectOffset(10,-10,0,0);
		GUI.skin.verticalScrollbar = backScroll;
		GUI.skin.verticalScrollbarThumb = thumbScroll;
		scrollpos = GUI.BeginScrollView(new Rect (forecast.width/2-(forecast.width/2.2f),forecast.height/3.5f,forecast.width/1.1f,forecast.height/1.45f), scrollpos, new Rect (0, 0, forecast.width/1.21f, messRect.height));
		GUI.skin.label.fontSize = (Screen.width + Screen.height)/100;
		GUI.Label(messRect, allForecast);
		GUI.EndScrollView();
		GUI.EndGroup();
	}
	IEnumerator getFore(){
		// Unlike getForecastC, no language parameter is sent.
		string post_url = url+"ciudad="+WWW.EscapeURL(areaM)+"&id="+id;
		WWW www = new WWW(post_url);
		yield return www; // Wait until the download is done
		if (www.error != null) {
			print("There was an error posting the high score: " + www.error);
		}else{
			string[] all= www.text.Split(new char[]{'|'});
			for(int i = 0;i<all.Length;i++){
				if(all[i] != string.Empty){
					forecast.Add(all[i].Trim());
				}
			}
		}
	}
	IEnumerator getFore2(){
		string post_url = url2+"ciudad="+WWW.EscapeURL(areaM)+"&id="+id;
		WWW www = new WWW(post_url);
		yield return www; // Wait until the download is done
		if (www.error != null) {
			print ("There was an error posting the high score: " + www.error);
		} else{
			string[] all= www.text.Split(new char[]{'|'});
			for(int i = 0;i<all.Length;i++){
				if(all[i] != string.Empty){
					actual.Add(all[i].Trim());
				}
			}
			// Same positions as in getForecastC, without uv or Fahrenheit conversion.
			dia = actual [5];
			tarde = actual [6];
			noche = actual [7];
			max = actual[2];
			min = actual[3];
		}
	}
}
