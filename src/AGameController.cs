/*
 * Runs a round of a matching game. select6 shows six randomly chosen message objects, each with a
 * problem texture and a solution number from 1 to 6, and OnGUI draws six side buttons that set
 * solucion, the currently armed answer. Each pick restarts points, which raises one time band flag
 * that message.OnMouseDown reads to award points before clearing oneTime to stop the timer. A
 * wrong click calls result, which locks that button for 30 seconds through wait. When
 * rotateWorld.RW.rot turns false, the buttons disable and a results panel with exit and restart
 * buttons replaces play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AGameController : MonoBehaviour {
	/// <summary>
	/// Set in Awake; message and rotateWorld reach this controller only through it.
	/// </summary>
	public static AGameController AGC;
	public GameObject[] message;
	public Texture[] problems;
	public List<GameObject> mess6;
	/// <summary>
	/// 7 means nothing is armed: it matches no message's solution (1 to 6), shows an empty value
	/// after the label, and result ignores it.
	/// </summary>
	public int solucion = 7;
	/// <summary>
	/// Time bands written by points; after its first frame exactly one of s1, s5, s10 is true, or
	/// none once more than 10 seconds have passed.
	/// </summary>
	public bool s1;
	public bool s5;
	public bool s10;
	public int puntos;
	/// <summary>
	/// Keeps the points loop running; message clears it on every click, right or wrong.
	/// </summary>
	public bool oneTime;
	/// <summary>
	/// Remaining uses per button, indexed by solution minus one: 1 after Start, 0 after result,
	/// back to 1 when wait finishes.
	/// </summary>
	private int[] uses= new int[6];
	/// <summary>
	/// Seconds shown under a locked button, counted down by wait.
	/// </summary>
	private int[] time= new int[6];
	private bool rotating;

	public Texture2D panel;
	public Texture2D upper;
	public GUIStyle[] button;
	public GUIStyle label1;
	public GUIStyle label2;
	public GUIStyle label3;
	public GUIStyle labelP;
	public GUIStyle reiniciar;
	public Texture2D reiniciarI;
	public GUIStyle salir;
	public Texture2D salirI;
	public Texture2D backP;
	public Texture2D backPI;
	public string[] nSolucion;
	public string sT;
	public string[] solNa;
	public string[] solNaI;
	private string idioma;
	void Awake(){
		AGC = this;
	}
	void Start(){
		// Any stored value other than "es", including an empty string for a missing key, switches
		// to the English label, textures and button names below.
		idioma = PlayerPrefs.GetString ("idioma");
		if(idioma != "es"){
			sT = "Solution";
			backP = backPI;
			reiniciar.normal.background = reiniciarI;
			salir.normal.background = salirI;
			solNa = solNaI;
		}
		for(int i = 0; i<uses.Length;i++){
			uses[i] = 1;
		}
	}
	void OnGUI(){
		// Read every frame; it gates all six buttons and, once false, switches to the results
		// panel.
		rotating = rotateWorld.RW.rot;
		for(int i = 0; i<button.Length; i ++){
			// Sizes use integer division of width plus height, so 1280x720 gives 2000/90 = 22.
			button[i].fontSize = (Screen.width + Screen.height)/90;
			button[i].contentOffset = new Vector2(0,Screen.height/6f);
		}
		label1.fontSize = (Screen.width + Screen.height)/70;
		label2.fontSize = (Screen.width + Screen.height)/90;
		label3.fontSize = (Screen.width + Screen.height)/70;
		GUI.DrawTexture(new Rect(0,0,Screen.width/5,Screen.height), panel);
		GUI.DrawTexture(new Rect(Screen.width-Screen.width/5,0,Screen.width/5,Screen.height), panel);
		GUI.DrawTexture(new Rect(Screen.width/2-(Screen.width/2.7f),0,Screen.width/1.35f,Screen.height/11.29f), upper);
		if(solucion == 7){
			GUI.Label(new Rect(Screen.width/3.3f,Screen.height/100,Screen.width/10,Screen.height/30), sT+":  " ,label3);
		}else{
			GUI.Label(new Rect(Screen.width/3.3f,Screen.height/100,Screen.width/10,Screen.height/30), sT+": "+solucion,label3);
		}
		GUI.Label(new Rect(Screen.width/1.42f,Screen.height/100,Screen.width/10,Screen.height/30),puntos+" pts" ,label3);
		for(int i = 0; i<3;i++){
			// GUI.enabled stays in force for the following controls, so the count and timer labels
			// of a disabled button also draw disabled.
			if(solucion == (i+1)||(uses[i]==0) || !rotating || pause.P.isPaused()){
				GUI.enabled = false;
			}else{
				GUI.enabled = true;
			}
			if(GUI.Button(new Rect(Screen.width/30f,Screen.height*0.15f+Screen.height*0.25f*i,Screen.width/8.88f,Screen.height/4.16f), solNa[i],button[i])){
				solucion = (i+1);
				// Picking a solution restarts the timer that sets the score band; the one running
				// for an earlier pick stops.
				StopCoroutine("points");
				StartCoroutine("points");
			}
			GUI.Label(new Rect(Screen.width/30f,Screen.height*0.15f+Screen.height*0.25f*i,Screen.width/8.88f,Screen.height/4.16f), uses[i]+"",label1);
			if(uses[i]==0){
				// The custom format puts digits into the zeros from the right and keeps the colon,
				// so 30 prints as "00:30".
				GUI.Label(new Rect(Screen.width/30f,Screen.height*0.227f+Screen.height*0.25f*i+Screen.height/8,Screen.width/8.88f,Screen.height/30), (time[i].ToString("00:00")),label2);
			}
		}
		for(int i = 0; i<3;i++){
			// The right column maps i to solutions 4 to 6 and to uses indices 3 to 5.
			if(solucion == (i+4)||(uses[i+3]==0) || !rotating || pause.P.isPaused()){
				GUI.enabled = false;
			}else{
				GUI.enabled = true;
			}
			if(GUI.Button(new Rect(Screen.width-(Screen.width/30f+Screen.width/7.11f),Screen.height*0.15f+Screen.height*0.25f*i,Screen.width/8.88f,Screen.height/4.16f), solNa[i+3],button[i+3])){
				solucion = (i+4);
				StopCoroutine("points");
				StartCoroutine("points");
			}
			GUI.Label(new Rect(Screen.width-(Screen.width/30f+Screen.width/7.11f),Screen.height*0.15f+Screen.height*0.25f*i,Screen.width/8.88f,Screen.height/4.16f), uses[i+3]+"",label1);
			if(uses[i+3]==0){
				GUI.Label(new Rect(Screen.width-(Screen.width/30f+Screen.width/7.11f),Screen.height*0.227f+Screen.height*0.25f*i+Screen.height/8,Screen.width/8.88f,Screen.height/30), (time[i+3].ToString("00:00")),label2);
			}
		}
		if(!rotating){
			// Re-enabled because the loops above may have left GUI.enabled false.
			GUI.enabled = true;
			Rect panel = new Rect(Screen.width/2-(Screen.width/3.24f),Screen.height/2-(Screen.height/3.14f),Screen.width/1.62f,Screen.height/1.57f);
			labelP.fontSize = (Screen.width + Screen.height)/15;
			GUI.BeginGroup(panel);
			GUI.DrawTexture(new Rect(0,0,panel.width,panel.height),backP);
			GUI.Label(new Rect(panel.width/2-panel.width/2.6f,panel.height/2-panel.height/2.6f+Screen.height/10f,panel.width/1.3f,panel.height/1.3f-Screen.height/6.91f),puntos+"" ,labelP);
			if(idioma == "es"){
				labelP.fontSize = (Screen.width + Screen.height)/30;
				// 150 points or more earns the praise line; anything lower gets the other message.
				if(puntos >=150){
					GUI.Label(new Rect(panel.width/2-panel.width/2.6f,panel.height/2-panel.height/2.6f+Screen.height/2.5f,panel.width/1.3f,panel.height/4), "Excelente" ,labelP);
				}else{
					GUI.Label(new Rect(panel.width/2-panel.width/2.6f,panel.height/2-panel.height/2.6f+Screen.height/2.5f,panel.width/1.3f,panel.height/4), "Tienes que mejorar" ,labelP);
				}
			}else{
				labelP.fontSize = (Screen.width + Screen.height)/30;
				if(puntos >=150){
					GUI.Label(new Rect(panel.width/2-panel.width/2.6f,panel.height/2-panel.height/2.6f+Screen.height/2.5f,panel.width/1.3f,panel.height/4), "Excellent" ,labelP);
				}else{
					GUI.Label(new Rect(panel.width/2-panel.width/2.6f,panel.height/2-panel.height/2.6f+Screen.height/2.5f,panel.width/1.3f,panel.height/4), "Do better next time" ,labelP);
				}
			}
			GUI.EndGroup();
			if(GUI.Button(new Rect(Screen.width*0.33f-Screen.width/14.12f,Screen.height/1.22f,Screen.width/7.06f,Screen.height/11.13f), string.Empty, salir)){
				Application.LoadLevel("selectGame");
			}
			if(GUI.Button(new Rect(Screen.width*0.66f-Screen.width/14.12f,Screen.height/1.22f,Screen.width/7.06f,Screen.height/11.13f), string.Empty, reiniciar)){
				Application.LoadLevel("administrador");
			}
		}
	}
	public void result(){
		// Guards the array index: 7 (nothing armed) or any value outside 1 to 6 returns with no
		// effect.
		if(solucion < 1 || solucion > uses.Length){
			return;
		}
		uses[solucion-1]=0;
		StartCoroutine(wait(solucion-1));
		// Disarms after the lockout starts, so the next click needs a fresh pick.
		solucion=7;
	}
	IEnumerator wait(int c){
		// Shows 30 before the first wait and again after it, then 29 down to 1; after 30 seconds
		// the use comes back and the label hides.
		time[c]= 30;
		for(int i = 30; i>0; i--){
			yield return new WaitForSeconds(1);
			time[c]=i;
		}
		// An increment, so the count only returns to 1 if it was 0 when the lockout began.
		uses[c]++;
	}
	IEnumerator points(){
		oneTime = true;
		// Example: a click 3.2 seconds after a pick falls into s5 and earns 50 points; after 10
		// seconds all flags are false and a hit gives 5.
		float StartTime = Time.time;
		while(oneTime){
			float t = Time.time - StartTime;
			if(t<=1){
				s1 = true;
				s5 = false;
				s10 = false;
			}else if(t<=5){
				s1 = false;
				s5 = true;
				s10 = false;
			}else if(t<=10){
				s1 = false;
				s5 = false;
				s10 = true;
			}else{
				s1 = false;
				s5 = false;
				s10 = false;
			}
			// Yielding 0 resumes on the next frame, so the bands are recomputed every frame.
			yield return 0;
		}
	}
	public void select6(){
		int randomN = 0;
		bool ra = true;
		// Each of the six picks retries random indices until it finds an object not yet in mess6;
		// because every pick is added to mess6, one call never repeats an object. message must
		// hold at least six entries not in mess6 or the retry loop does not end.
		for(int i = 0; i < 6; i++){
			ra = true;
			while(ra){
				ra = false;
				randomN = Random.Range(0, message.Length);
				for(int e = 0; e < mess6.Count; e ++){
					if(message[randomN]== mess6[e]){
						ra = true;
					}
				}
			}
			message[randomN].SetActive(true);
			// Shader change and alpha 1 make the object fully opaque.
			message[randomN].renderer.material.shader = Shader.Find ("Self-Illumin/Diffuse");
			Color al = message[randomN].renderer.material.color;
			al.a = 1;
			message[randomN].renderer.material.color = al;
			// problems[i] and solution i+1 pair the i-th texture with the i-th button.
			message[randomN].renderer.material.mainTexture= problems[i];
			message[randomN].GetComponent<message>().solution = i+1;
			mess6.Add(message[randomN]);
		}
	}
}
