/*
 * Shows a synopsis panel with a start button. Pressing it runs StartGame, which calls select6 and
 * then turns this object through two half-turns of t seconds each, dividing t by 1.15 every cycle.
 * When four or more active objects tagged "message" remain after a cycle, rot becomes false; this
 * ends the loop and makes AGameController disable its buttons and show results. RW exposes the
 * instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class rotateWorld : MonoBehaviour {
	public static rotateWorld RW;
	public GUIStyle button;
	public bool rot= true;
	private bool isPlaying;
	public Texture2D backSyn;
	public string synopsis;
	public string synopsisI;
	public GUIStyle label;
	public GUIStyle iniciar;
	public Texture2D iniciarI;
	private string idioma;
	void Awake(){
		RW = this;
	}
	void Start(){
		idioma = PlayerPrefs.GetString ("idioma");
		if(idioma != "es"){
			iniciar.normal.background = iniciarI;
			synopsis = synopsisI;
		}
	}
	void OnGUI(){
		if(!isPlaying){
			Rect panel = new Rect(Screen.width/2-(Screen.width/3.24f),Screen.height/2-(Screen.height/3.14f),Screen.width/1.62f,Screen.height/1.57f);
			label.fontSize = (Screen.width + Screen.height)/55;
			GUI.BeginGroup(panel);
			GUI.DrawTexture(new Rect(0,0,panel.width,panel.height),backSyn);
			GUI.Label(new Rect(panel.width/2-panel.width/2.5f,panel.height/2-panel.height/2.6f+Screen.height/15,panel.width/1.25f,panel.height/1.35f), synopsis ,label);
			GUI.EndGroup();
			if(GUI.Button(new Rect(Screen.width/2-Screen.width/14.12f,Screen.height/1.22f,Screen.width/7.06f,Screen.height/11.13f), string.Empty, iniciar)){
				isPlaying = true;
				StartCoroutine(StartGame());
			}
		}
	}
	IEnumerator StartGame(){
		float t= 15.0f;
		// Half-turns last 15 seconds, then 13.04, then 11.34, and so on; select6 adds six more
		// objects each cycle.
		while(rot){
			AGameController.AGC.select6();
			// Vector3.down*-180 is (0,180,0), so each call adds 180 degrees about y to the
			// rotation it starts from; waiting t before the second call makes them run one after
			// the other.
			StartCoroutine(RotateObject(transform, Vector3.down*-180, t));
			yield return new WaitForSeconds(t);
			StartCoroutine(RotateObject(transform, Vector3.down*-180, t));
			yield return new WaitForSeconds(t);
			// FindGameObjectsWithTag returns only active objects, so hidden (solved) messages
			// don't count.
			GameObject[] message= GameObject.FindGameObjectsWithTag("message");
				t/=1.15f;
				if(message.Length >= 4){
					rot = false;
				}
		}
	}
	IEnumerator RotateObject(Transform thisTransform, Vector3 degrees, float seconds){
		Quaternion startRotation = thisTransform.rotation;
		Quaternion endRotation = thisTransform.rotation * Quaternion.Euler(degrees);
		float t = 0f;
		float rate = 1 / seconds;
		while (t < 1f) {
			// rate makes t reach 1 after seconds; Slerp clamps t, so a last step past 1 still
			// lands exactly on endRotation.
			t += Time.deltaTime*rate;
			thisTransform.rotation = Quaternion.Slerp (startRotation, endRotation, t);
			yield return 0;
		}
	}
}
