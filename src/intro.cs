/*
 * Splash screen that first fills in missing or empty language and degree-unit preferences. It
 * draws a background matched to the orientation and fades an overlay from opaque to clear over one
 * second. After a two-second wait it fades the overlay back in over one second and then loads
 * main_menu.
 */
using UnityEngine;
using System.Collections;

public class intro : MonoBehaviour
{	
	private bool fadeIn;
	private bool fadeOut;
	private float StartTime;
	public Texture2D fadeTexture;
	public Texture2D back;
	public Texture2D backP;
	

	void Start(){
		if (!PlayerPrefs.HasKey ("idioma")) {
			// Only a Spanish system language gives "es"; every other language gives "en".
			if (Application.systemLanguage.ToString() == "Spanish"){
				PlayerPrefs.SetString ("idioma", "es");
			}else{
				PlayerPrefs.SetString ("idioma", "en");
			}
		}
		
		if (!PlayerPrefs.HasKey ("grados")) {
			PlayerPrefs.SetString ("grados", "c");
		} else {
			if (PlayerPrefs.GetString("grados") == string.Empty){
				PlayerPrefs.SetString ("grados", "c");
			}
		}
		
		fadeIn = true;
		StartTime = Time.time;
	}

	void OnGUI(){
		if (orientationConfig.OC.isPort || orientationConfig.OC.isPortUD) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backP);
		} else if (orientationConfig.OC.isLandR || orientationConfig.OC.isLandL) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), back);
		}
		
		
		if(fadeIn == true) 
		{			
			Color c = GUI.color;
			// Lerp clamps its factor to 0–1, so alpha reaches exactly 0 one second after
			// StartTime, which the equality test below depends on. At 0.25 s, alpha is 0.75.
			c.a = Mathf.Lerp(1.0f, 0.0f, (Time.time - StartTime) );
			GUI.color = c;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), 
			fadeTexture);
			if(c.a == 0f){
				fadeIn = false;
				StartCoroutine(wait ());
			}
		}
		if(fadeOut == true) 
		{
			Color c = GUI.color;
			c.a = Mathf.Lerp(0.0f, 1.0f, (Time.time - StartTime ) );
			GUI.color = c;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), 
			fadeTexture);
			if(c.a == 1f){
				Application.LoadLevel("main_menu");
			}
		}
		
	}
	
	IEnumerator wait(){
		yield return new WaitForSeconds(2.0f);
			fadeOut = true;
			StartTime = Time.time;
		
	}
}
