/*
 * Runs a trivia round over a crossfading background. Start waits for loadQuest, then shows either
 * the synopsis or an error image; the start button fills quest30 with 30 random questions. Each
 * OnGUI frame draws the background, then whatever the question, feedback, synopsis and overlay
 * flags call for. Answers are scored in groups of three: verificar counts them, and after each
 * third answer changeTexture picks a good or bad background, starting a crossfade and a matching
 * overlay image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class trivia : MonoBehaviour {
	public Texture2D textureBackground;
	public Texture2D[] texturasA;
	public Texture2D[] texturasB;
	public float crossfadeDuration = 2f;
	private Texture2D previousBackground;
	private float crossfadeEnd;
	private bool show;
	private bool show2;
	public List<preguntasT> quest;
	public List<preguntasT> quest30;
	private int ind = 0;
	private int iA = 0;
	private int iB = 0;
	public GUIStyle label;
	public GUIStyle label2;
	public GUIStyle button;
	
	private int cont = 0;
	private int cor = 0;
	private bool correct;
	private bool incorrect;
	

	public Texture2D backSyn;
	public string synopsis;
	public string synopsisI;
	private bool showSyn;
	
	public GUIStyle iniciar;
	public Texture2D iniciarI;
	public GUIStyle reiniciar;
	public Texture2D reiniciarI;
	public GUIStyle salir;
	public Texture2D salirI;
	
	private string idioma;
	
	
	IEnumerator Start(){
		// show2 records whether the last group of three went well. It starts true, which
		// changeTexture treats as a previous good group.
		show2 = true;
		idioma = PlayerPrefs.GetString("idioma");
		if (idioma != "es"){
			synopsis = synopsisI;
			iniciar.normal.background = iniciarI;
			reiniciar.normal.background = reiniciarI;
			salir.normal.background = salirI;
			// The overlay and error images also switch to their alternative versions.
			gG = gGI;
			gB = gBI;
			nI = nII;
		}
		// loadQuest sets ready on both success and error, so this wait ends either way.
		while (!GetComponent<loadQuest>().ready){
			yield return 0;
		}
		if (!GetComponent<loadQuest>().fail){
			showSyn = true;
		}
		else{
			showNI = true;
		}
	}
	
	void OnGUI(){
		showA();
		if (show){
			showPre();
		}
		if (correct){
			showCorrect();
		}
		if (incorrect){
			showIncorrect();
		}
		if (showSyn){
			showSynopsis();
		}
		
		if (showCre){
			if (state == "g"){
				GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/5.86f, Screen.height/1.35f, Screen.width/2.93f, Screen.height/3.9f), gG);
			}
			else{
				GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/5.86f, Screen.height/1.35f, Screen.width/2.93f, Screen.height/3.9f), gB);
			}
		}
		
		if (showNI){
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/5.86f, Screen.height/2 - Screen.height/7.8f, Screen.width/2.93f, Screen.height/3.9f), nI);
		}
		
		// The close button is drawn in every state and returns to the selectGame scene.
		if (GUI.Button(new Rect(0, 0, Screen.width/7.66f, Screen.height/3.8f), string.Empty, close)){
			Application.LoadLevel("selectGame");
		}
	}
	
	void showSynopsis(){
		var rc = new Rect(0, Screen.height/2 - Screen.height/4.36f, Screen.width, Screen.height/2.18f);
		label2.fontSize = (Screen.width + Screen.height)/40;
		GUI.BeginGroup(rc);
		GUI.DrawTexture(new Rect(0,0,rc.width,rc.height),backSyn);
		GUI.Label(new Rect(rc.width/2-rc.width/2.6f,rc.height/2-rc.height/2.6f,rc.width/1.3f,rc.height/1.3f), synopsis, label2);
		GUI.EndGroup();
		if (GUI.Button(new Rect(Screen.width/2 - Screen.width/8.34f, Screen.height/1.4f, Screen.width/4.17f, Screen.height/7.38f), string.Empty, iniciar)){
			showSyn = false;
			show = true;
			select30();
		}
	}
	
	void showPre(){
		label.fontSize = (Screen.width + Screen.height)/65;
		button.fontSize = (Screen.width + Screen.height)/80;
		var rc = new Rect(0,Screen.height/3f, Screen.width, Screen.height);
		// After the last question, exit and restart buttons replace the panel; restart reloads
		// this same scene.
		if (ind < quest30.Count){
			GUI.BeginGroup(rc);
			GUI.Label(new Rect(rc.width/2-Screen.width/3,rc.height/10,Screen.width/1.5f,Screen.height/7), quest30[ind].pregunta, label);
			for (int i=0;i<3;i++){
				if (GUI.Button(new Rect(rc.width/2-Screen.width/3,rc.height/4+(Screen.height/7*i),Screen.width/1.5f,Screen.height/11), quest30[ind].respuestas[i], button)){
					// ind is passed by value, so the coroutine judges the question that was on
					// screen when it was clicked.
					StartCoroutine(verificar(ind, i));
				}
			}
			GUI.EndGroup();
		}
		else{
			if (GUI.Button(new Rect(Screen.width*0.33f - Screen.width/8.34f, Screen.height/2, Screen.width/4.17f, Screen.height/7.38f), string.Empty, salir)){
				Application.LoadLevel("selectGame");
			}
			if (GUI.Button(new Rect(Screen.width*0.66f - Screen.width/8.34f, Screen.height/2, Screen.width/4.17f, Screen.height/7.38f), string.Empty, reiniciar)){
				Application.LoadLevel("trivia");
			}
		}
	}
	
	void showA(){
		var prevColor = GUI.color;
		var alpha = 1f;
		if (crossfadeEnd > Time.time)
		{
			// Same crossfade as fadeTextures, but across the full screen: halfway through a 2 s
			// fade, alpha is 0.5.
			alpha = 1 - (crossfadeEnd - Time.time) / crossfadeDuration;
			if (previousBackground != null)
			{
				GUI.color = new Color(1,1,1, 1 - alpha);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), previousBackground, ScaleMode.ScaleToFit);
			}
		}
		GUI.color = new Color(1,1,1, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureBackground, ScaleMode.ScaleToFit);
		GUI.color = prevColor;
	}
	
	void showCorrect(){
		button.fontSize = (Screen.width + Screen.height)/80;
		if (idioma == "es"){
			GUI.Label(new Rect(Screen.width/4, Screen.height/6+Screen.height/40+Screen.height/15, Screen.width/2, Screen.height/20), "Correcto", button);
		}else{
			GUI.Label(new Rect(Screen.width/4, Screen.height/6+Screen.height/40+Screen.height/15, Screen.width/2, Screen.height/20), "Correct", button);
		}
	}
	
	void showIncorrect(){
		button.fontSize = (Screen.width + Screen.height)/80;
		if (idioma == "es"){
			GUI.Label(new Rect(Screen.width/4, Screen.height/6+Screen.height/40+Screen.height/15, Screen.width/2, Screen.height/20), "Incorrecto", button);
		}else{
			GUI.Label(new Rect(Screen.width/4, Screen.height/6+Screen.height/40+Screen.height/15, Screen.width/2, Screen.height/20), "Incorrect", button);
		}
	}
	
	private void NewBackground(Texture2D back)
	{
		
		// The overlay stays up for crossfadeDuration, the length of the fade.
		StartCoroutine(showCreciendo());
		// The current texture is saved before it is replaced; otherwise the fade would start from
		// the new image.
		previousBackground = textureBackground;
		textureBackground = back;
		crossfadeEnd = Time.time + crossfadeDuration;
	}
	
	private string state = string.Empty;
	public Texture2D gG;
	public Texture2D gGI;
	public Texture2D gB;
	public Texture2D gBI;
	private bool showCre;
	IEnumerator showCreciendo(){
		showCre = true;
		yield return new WaitForSeconds(crossfadeDuration);
		showCre = false;
	}
	
	public Texture2D nI;
	public Texture2D nII;
	private bool showNI;
	
	public GUIStyle close;
	
	IEnumerator verificar(int p, int r){
		float timer = 0.5f;
		cont++;
		// Compares answer text, so any answer string equal to correcta counts as right.
		if (quest30[p].respuestas[r] == quest30[p].correcta){
			cor++;
			StartCoroutine(waitC());
		}
		else{
			StartCoroutine(waitIn());
		}
		// cont resets on every third answer. That answer waits 4 seconds instead of 0.5, so the
		// new background and overlay can show.
		if (cont == 3){
			timer = 4;
			cont = 0;
			changeTexture();
		}
		// Hiding the question while waiting stops further clicks from scoring it again. After the
		// wait, ind advances and the next question appears.
		show = false;
		yield return new WaitForSeconds(timer);
		ind++;
		show = true;
	}
	
	IEnumerator waitC(){
		correct = true;
		yield return new WaitForSeconds(0.5f);
		correct = false;
	}
	
	IEnumerator waitIn(){
		incorrect = true;
		yield return new WaitForSeconds(0.5f);
		incorrect = false;
	}
	
	void changeTexture(){
		// Two or more right answers out of three make a good group. Trace from iA = iB = 0: good
		// gives texturasA[1], then bad gives texturasB[0], bad again gives iB = 1, iA = 2 and
		// texturasB[1], then good gives texturasA[2]. A repeated result advances its own array; a
		// switch shows the other array at the paired index.
		if (cor >= 2){
			if (show2){
				iA++;
				iB = iA - 1;
			}
			state = "g";
			NewBackground(texturasA[iA]);
			show2 = true;
		}
		else{
			if (!show2){
				iB++;
				iA = iB + 1;
			}
			state = "b";
			NewBackground(texturasB[iB]);
			show2 = false;
		}
		// cor counts right answers only within the current group.
		cor = 0;
	}
	
	void select30(){
		// Tops quest30 up to 30 entries without clearing it first.
		while (quest30.Count < 30){
			int rand;
			bool next = false;
			preguntasT temp;
			// Random.Range with ints excludes the upper bound, so rand is always a valid index
			// into quest.
			rand = Random.Range(0, quest.Count);
			temp = quest[rand];
			for (int i = 0; i < quest30.Count; i++){
				// == compares references, since preguntasT defines no equality, so two loaded
				// records with the same text count as different. A duplicate is drawn again until
				// a question not yet in quest30 comes up.
				if (temp == quest30[i]){
					next = true;
				}
			}
			while (next){
				next = false;
				rand = Random.Range(0, quest.Count);
				temp = quest[rand];
				for (int i = 0; i < quest30.Count; i++){
					if (temp == quest30[i]){
						next = true;
					}
				}
			}
			quest30.Add(temp);
		}
	}
}
