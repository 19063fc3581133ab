/*
 * Runs a touch-screen questionnaire that turns each answer into tons of CO₂ per year, shown on two
 * rotating needle gauges, a thermometer and a final result panel. OnGUI redraws everything each
 * frame: a cross-fading background, needles at angles tm and tm2, the thermometer and info text,
 * then the instructions overlay, the current question, or the result once both showIns and show
 * are false. Each answer goes to a calN method, which adds tons through calculoMedidor and
 * calculoTermo and moves nPreg forward, sometimes skipping questions. Start must run before the
 * first frame so the language-dependent textures and texts are swapped in.
 */
using System.Globalization;
using UnityEngine;

public class calculatorGUI : MonoBehaviour 
{

		/// <summary>
		/// The background faded in; it starts as back in Start and is replaced only through
		/// NewBackground.
		/// </summary>
		Texture2D textureBackground; 
		Texture2D previousBackground; // Used during cross-fading
		/// <summary>
		/// OnGUI treats a fade as running only while this time lies in the future.
		/// </summary>
		float crossfadeEnd; // Zero when no crossfade
		
		public float crossfadeDuration = 1f;
		
		public Texture2D back;
		
		public Texture medidor;
		public Texture medidor2;
		public Texture aguja;
		/// <summary>
		/// Scratch value recomputed for each needle on every frame; it carries no state between
		/// frames.
		/// </summary>
		Vector2 pivot;
		
		/// <summary>
		/// Question data read as quest[nPreg - 1]; questI replaces it in Start for any language but
		/// Spanish.
		/// </summary>
		public preguntas[] quest;
		public preguntas[] questI;

		/// <summary>
		/// Needle angles in degrees passed to RotateAroundPivot; both start at 51 and
		/// calculoMedidor keeps tm within 0 to 308.
		/// </summary>
		private float tm = 51;
		private float tm2 = 51;
		
		private int index = 1;
		/// <summary>
		/// 1-based number of the question on screen, running from 1 to 13.
		/// </summary>
		private int nPreg = 1;
		
		/// <summary>
		/// True while questions are shown; set by the instructions button and cleared after
		/// question 13.
		/// </summary>
		private bool show = false;
		
		private float totalPersona = 0;
		
		public Texture2D fondo;
		public Texture2D fondoI;
		public GUIStyle button;
		public GUIStyle label;
		public GUIStyle regresar;
		
		public termometro T;
		
		public GUIStyle labelIns;
		public GUIStyle buttonIns;
		public Texture2D buttonInsI;
		public GUIStyle close;
		public Texture2D backIns;
		public Texture2D backInsI;
		private bool showIns = true;
				
		public Texture2D[] backs;
		
		/// <summary>
		/// Running total of tons per year, only increased through calculoMedidor.
		/// </summary>
		private float toneladas = 0;
		public string[] informacion;
		public string[] informacionI;
		
		/// <summary>
		/// Second-needle angles read at posTM[ind] right after ind is incremented, so it needs an
		/// entry for every value ind reaches.
		/// </summary>
		public float[] posTM;
		
		/// <summary>
		/// Shared index into informacion and posTM; starts at 0 and only changeInfo moves it.
		/// </summary>
		private int ind = 0;
		/// <summary>
		/// Thermometer level in percent, capped at 100, and shown as degrees Celsius.
		/// </summary>
		private float terPor = 0;
		
		public GUIStyle again;
		public Texture2D againI;
		
		/// <summary>
		/// Text in the answer field; while a keyboard is open it copies that keyboard's text on
		/// every frame.
		/// </summary>
		public string ans = "";
		public Font f;
		public GUIStyle textField;
		public GUIStyle next;
		
		/// <summary>
		/// Count from question 1, used as a divisor in cal2 and cal8.
		/// </summary>
		private int personas;
		/// <summary>
		/// Option index from question 4 that picks the factors in cal5.
		/// </summary>
		private int tipoGasolina;
		
		private string idioma;
		private string grados;
		
		public AudioSource unc1;
		public AudioSource unc2;
		public AudioSource unc3;
		
		public string graSym;
		
		private string contaminante;
		
		/// <summary>
		/// Fahrenheit reading; 32 matches a terPor of 0.
		/// </summary>
		private float fare = 32;
		
		/// <summary>
		/// Each text question reads only its own keyboard. A shared one would still report done and
		/// submit at once on the next question.
		/// </summary>
		TouchScreenKeyboard keyboard;
		TouchScreenKeyboard keyboard2;
		TouchScreenKeyboard keyboard3;
		TouchScreenKeyboard keyboard4;
		TouchScreenKeyboard keyboard5;
		TouchScreenKeyboard keyboard6;
		TouchScreenKeyboard keyboard7;
		
		void Start()
		{
				idioma = PlayerPrefs.GetString ("idioma");
				grados = PlayerPrefs.GetString ("grados");
				
				// Any value but "es", including the empty string GetString returns when the key is
				// missing, selects the English assets.
				if (idioma != "es")
				{
						fondo = fondoI;
						quest = questI;
						
						backIns = backInsI;
						buttonIns.normal.background = buttonInsI;
						
						again.normal.background = againI;
						
						informacion = informacionI;
				}
				
				textureBackground = back; 
				showIns = true;
		}
		
		void OnGUI () 
		{
				GUI.skin.font = f;
				
				// During a fade lerpAlpha rises from 0 to 1. With a duration of 1 and 0.25 s left
				// it is 0.75, so the old background is drawn at alpha 0.25 under the new one at
				// 0.75.
				Color originalColor = GUI.color;
				float lerpAlpha = 1f;
				if (crossfadeEnd > Time.time) {
				lerpAlpha = 1f - ((crossfadeEnd - Time.time) / crossfadeDuration);
						if (previousBackground != null) {
								GUI.color = new Color(1,1,1,1-lerpAlpha);
								GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),previousBackground, ScaleMode.StretchToFill);
						}
				}
				
				// Outside a fade lerpAlpha stays 1, so the background is drawn opaque.
				GUI.color = new Color(1,1,1,lerpAlpha);
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), textureBackground, ScaleMode.StretchToFill);
				
				// Restores the colour so the widgets drawn after this are not tinted by the fade
				// alpha.
				GUI.color = originalColor;
				
				Rect left = new Rect(Screen.width/7.5f, Screen.height/1.95f, Screen.width/5.64f, Screen.height/3.76f);
				
				Rect right = new Rect(Screen.width / 1.31f, Screen.height/2.07f, Screen.width/5.64f, Screen.height/3.76f);
				
				GUI.BeginGroup(left);
        
		    	// The needle is a strip Screen.width/90 wide, centred in the gauge group at full
		    	// height. Its pivot is its centre, so it spins about the middle.
		    	Rect r = new Rect(left.width / 2 - Screen.width / 180, 0,Screen.width / 90,  Screen.height / 3.76f);
				
				 pivot = new Vector2(r.xMin + r.width * 0.5f, r.yMin + r.height * 0.5f);
        		// RotateAroundPivot changes GUI.matrix for everything drawn after it. Saving and
        		// restoring the matrix keeps the rotation to this needle.
        		Matrix4x4 saveMatrix = GUI.matrix;
				
			    GUIUtility.RotateAroundPivot(tm, pivot);
				GUI.DrawTexture(r, aguja);
				GUI.matrix = saveMatrix;
				
		    	GUI.EndGroup();
			  	
				GUI.BeginGroup(right);
        
		    	Rect r2 = new Rect(right.width / 2 - Screen.width / 180, 0,  Screen.width / 90, Screen.height / 3.76f);
				
				 pivot = new Vector2(r2.xMin + r2.width * 0.5f, r2.yMin + r2.height * 0.5f);
        		Matrix4x4 saveMatrix2 = GUI.matrix;
				
			    GUIUtility.RotateAroundPivot(tm2, pivot);
			
				GUI.DrawTexture(r2, aguja);
				GUI.matrix = saveMatrix2;
				
		    	GUI.EndGroup();
				
				// Later calls draw on top. The overlays come after the gauges, and the result
				// appears only when instructions and questions are both off, that is, after
				// question 13.
				showTermo();
				
				info();
				
				if (!showIns && !show)
						result();
				
				if (showIns)
						ins();
						
				// The close button is checked on every frame, so it returns to main_menu from any
				// stage.
				if (GUI.Button(new Rect(0, 0, Screen.width / 7.66f, Screen.height / 3.8f), string.Empty , close))
						Application.LoadLevel("main_menu");
						
				if (show)
						showPreguntas();
		}
		
		void ins ()
		{
				GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), backIns);
				
				// showIns is set true only in Start, so the instructions appear once per scene
				// load before the first question.
				if (GUI.Button ( new Rect ( Screen.width / 2 - Screen.width/19.1f , Screen.height / 1.14f, Screen.width/9.55f, Screen.height/13.33f) , string.Empty, buttonIns))
				{
						showIns = false;
						show = true;
				}
		}
		
		void result ()
		{
				
				// Covers the whole screen so the result hides the gauges beneath it.
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fondo);
				
				Rect r = new Rect(0,Screen.height/2 - (Screen.height/4.54f) , Screen.width, Screen.height/2.27f);
				
				button.fontSize = (Screen.width + Screen.height) / 60;
				GUI.skin.textField.fontSize = (Screen.width + Screen.height) / 90;
				
				GUI.BeginGroup(r);
				
				labelIns.fontSize = (Screen.width + Screen.height) / 20;
				
				// Shows the total with two decimals and a comma separator; for example, 1.2345
				// becomes "1,23".
				GUI.Label(new Rect (r.width / 2 - (r.width / 2.2f), r.height / 2 - r.height / 3f, r.width / 1.1f , r.height / 1.5f), toneladas.ToString("f2").Replace(".", ",") , labelIns);
				
				
				labelIns.fontSize = (Screen.width + Screen.height) / 50;
				
				if (idioma == "es")
				GUI.Label(new Rect (r.width / 2 - (r.width / 2.2f), r.height - r.height / 50 - r.height / 3.5f, r.width / 1.1f , r.height /3.5f), "Toneladas al año, " + contaminante + "\nEl promedio de toneladas por persona en Costa Rica es de 2,3" , labelIns);
				else
				GUI.Label(new Rect (r.width / 2 - (r.width / 2.2f), r.height - r.height / 50 - r.height / 3.5f, r.width / 1.1f , r.height /3.5f), "Tons per year, " + contaminante + "\nThe average tons per person in Costa Rica is 2.3" , labelIns);
				
				GUI.EndGroup();
				
				
				// Loads the calculadora scene.
				if (GUI.Button ( new Rect ( Screen.width / 2 - Screen.width/19.1f , Screen.height / 1.14f, Screen.width/9.55f, Screen.height/13.33f) , string.Empty, again))
						Application.LoadLevel("calculadora");
		}
		
		void info ()
		{
				
				// Changes the shared skin label style, so any label drawn later with the default
				// style uses white, centred text at this size.
				GUI.skin.label.normal.textColor = Color.white;
				GUI.skin.label.fontSize = (Screen.width + Screen.height) / 90;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				
				if (idioma == "es")
				GUI.Label(new Rect (Screen.width / 7, Screen.height / 1.17f, Screen.width / 5, Screen.height / 8), (toneladas.ToString("f2").Replace(".", ",") + " toneladas de CO₂"));
				else
				GUI.Label(new Rect (Screen.width / 7, Screen.height / 1.17f, Screen.width / 5, Screen.height / 8), (toneladas.ToString("f2").Replace(".", ",") + " tons of CO₂"));
				
				// informacion[ind] needs an entry for each value changeInfo gives ind.
				GUI.Label(new Rect (Screen.width / 1.42f, Screen.height / 1.22f, Screen.width / 4.5f, Screen.height / 6), informacion[ind]);
		}
		
		void showTermo ()
		{
				
				GUI.skin.label.fontSize = (Screen.width + Screen.height) / 75;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				
				// Reads the preference on every frame. Any value other than "c" shows fare, which
				// calculoTermo updates only when grados is "f".
				if (PlayerPrefs.GetString ("grados") == "c")
				GUI.Label(new Rect (Screen.width / 100, Screen.height / 1.4f, Screen.width / 12, Screen.height / 20), (terPor.ToString("f2").Replace(".", ",") + graSym + " C"));
				else
				GUI.Label(new Rect (Screen.width / 100, Screen.height / 1.4f, Screen.width / 12, Screen.height / 20), (fare.ToString("f2").Replace(".", ",") + graSym + " F"));
				
				Rect r = new Rect(Screen.width / 35.00f, Screen.height / 1.3f, Screen.width / 35.31f, Screen.height / 5.37f);
				GUI.BeginGroup(r);
        
		    	Rect r2 = new Rect(r.width / 2.50f, r.height / 20, Screen.width / 341.33f, Screen.height / 6.85f);
				GUI.BeginGroup(r2);
		    	// The group r2 clips the bar, and its top is pushed down by the unfilled share. At
		    	// terPor 25 it starts 75% down, so only the bottom quarter shows.
		    	GUI.DrawTexture(new Rect(0,r2.height - (r2.height * (terPor/100)), r2.width, r2.height), T.barrat);
		    	GUI.EndGroup();
				
				// The base is drawn after the bar so it lies over it.
				GUI.DrawTexture(new Rect(0, 0, r.width, r.height), T.baset);
		    	GUI.EndGroup();
				
		}
		
		void showPreguntas()
		{
				Rect r = new Rect(0,0,Screen.width,Screen.height);
				label.fontSize = (Screen.width + Screen.height) / 50;
				button.fontSize = (Screen.width + Screen.height) / 60;
				textField.fontSize = (Screen.width + Screen.height) / 60;
				
				GUI.BeginGroup (r);
				
				// nPreg is 1-based and picks the question, while quest is indexed from 0. A text
				// answer that is blank or not a number is not applied: the field clears and the
				// question waits. People must be a whole number above 0; amounts may have a
				// decimal comma or point, for example "2,5".
				if (nPreg == 1)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						// The answer field is a button styled as a text field. Tapping it opens
						// the numeric keyboard that this question polls below.
						if (GUI.Button ( new Rect (Screen.width / 2.75f, Screen.height / 4.15f, Screen.width / 2.92f, Screen.height / 14.28f ), ans, textField))
						{
								keyboard = TouchScreenKeyboard.Open(ans, TouchScreenKeyboardType.NumbersAndPunctuation);
						}
						
						if (keyboard != null)
						{
								ans = keyboard.text;
								if (keyboard.done)
								{
										keyboard.active = false;
										int p;
										if (int.TryParse(ans, out p) && p > 0)
												cal1(p);
										ans = string.Empty;
								}
						}
			}
				
				else if (nPreg == 2)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						if (GUI.Button ( new Rect (Screen.width / 2.75f, Screen.height / 4.15f, Screen.width / 2.92f, Screen.height / 14.28f ), ans, textField))
						{
								keyboard2 = TouchScreenKeyboard.Open(ans, TouchScreenKeyboardType.NumbersAndPunctuation);
						}
						
						if (keyboard2 != null)
						{
								ans = keyboard2.text;
								if (keyboard2.done)
								{
										keyboard2.active = false;
										float v;
										if (float.TryParse(ans.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
												cal2(v);
										ans = string.Empty;
								}
						}
						
				}
				
				else if (nPreg == 3)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						// Option questions stack one button per option, Screen.height/8.1 apart,
						// and pass the clicked index to their calN method.
						for ( int i = 0; i < quest[nPreg - 1].options.Length; i++)
						{
							if (GUI.Button(new Rect(Screen.width / 2.75f, Screen.height / 4.15f + (Screen.height / 8.1f) * i, Screen.width / 2.92f, Screen.height / 14.28f), quest[nPreg - 1].options[i], button))
							{
								cal3(i);
							}
						}
				}
				
				else if (nPreg == 4)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
					
						for ( int i = 0; i < quest[nPreg - 1].options.Length; i++)
						{
							if (GUI.Button(new Rect(Screen.width / 2.75f, Screen.height / 4.15f + (Screen.height / 8.1f) * i, Screen.width / 2.92f, Screen.height / 14.28f), quest[nPreg - 1].options[i], button))
							{
								cal4(i);
							}
						}
				}
				
				else if (nPreg == 5)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						if (GUI.Button ( new Rect (Screen.width / 2.75f, Screen.height / 4.15f, Screen.width / 2.92f, Screen.height / 14.28f ), ans, textField))
						{
								keyboard3 = TouchScreenKeyboard.Open(ans, TouchScreenKeyboardType.NumbersAndPunctuation);
						}
						
						if (keyboard3 != null)
						{
								ans = keyboard3.text;
								if (keyboard3.done)
								{
										keyboard3.active = false;
										float v;
										if (float.TryParse(ans.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
												cal5(v);
										ans = string.Empty;
								}
						}
				}
				
				else if (nPreg == 6)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						if (GUI.Button ( new Rect (Screen.width / 2.75f, Screen.height / 4.15f, Screen.width / 2.92f, Screen.height / 14.28f ), ans, textField))
						{
								keyboard4 = TouchScreenKeyboard.Open(ans, TouchScreenKeyboardType.NumbersAndPunctuation);
						}
						
						if (keyboard4 != null)
						{
								ans = keyboard4.text;
								if (keyboard4.done)
								{
										keyboard4.active = false;
										float v;
										if (float.TryParse(ans.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
												cal6(v);
										ans = string.Empty;
								}
						}
				}
				
				else if (nPreg == 7)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						for ( int i = 0; i < quest[nPreg - 1].options.Length; i++)
						{
							if (GUI.Button(new Rect(Screen.width / 2.75f, Screen.height / 4.15f + (Screen.height / 8.1f) * i, Screen.width / 2.92f, Screen.height / 14.28f), quest[nPreg - 1].options[i], button))
							{
								cal7(i);
							}
						}
				}
				
				else if (nPreg == 8)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						if (GUI.Button ( new Rect (Screen.width / 2.75f, Screen.height / 4.15f, Screen.width / 2.92f, Screen.height / 14.28f ), ans, textField))
						{
								keyboard5 = TouchScreenKeyboard.Open(ans, TouchScreenKeyboardType.NumbersAndPunctuation);
						}
						
						if (keyboard5 != null)
						{
								ans = keyboard5.text;
								if (keyboard5.done)
								{
										keyboard5.active = false;
										float v;
										if (float.TryParse(ans.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
												cal8(v);
										ans = string.Empty;
								}
						}
				}
				
				else if (nPreg == 9)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						for ( int i = 0; i < quest[nPreg - 1].options.Length; i++)
						{
							if (GUI.Button(new Rect(Screen.width / 2.75f, Screen.height / 4.15f + (Screen.height / 8.1f) * i, Screen.width / 2.92f, Screen.height / 14.28f), quest[nPreg - 1].options[i], button))
							{
								cal9(i);
							}
						}
				}
				
				else if (nPreg == 10)
				{
						// Any option here only moves on through cal10; no tons are added.
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						for ( int i = 0; i < quest[nPreg - 1].options.Length; i++)
						{
							if (GUI.Button(new Rect(Screen.width / 2.75f, Screen.height / 4.15f + (Screen.height / 8.1f) * i, Screen.width / 2.92f, Screen.height / 14.28f), quest[nPreg - 1].options[i], button))
							{
								cal10();
							}
						}
				}
				
				else if (nPreg == 11)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						for ( int i = 0; i < quest[nPreg - 1].options.Length; i++)
						{
							if (GUI.Button(new Rect(Screen.width / 2.75f, Screen.height / 4.15f + (Screen.height / 8.1f) * i, Screen.width / 2.92f, Screen.height / 14.28f), quest[nPreg - 1].options[i], button))
							{
								cal10();
							}
						}
				}
				
				else if (nPreg == 12)
				{
						// The typed text is not parsed; finishing the keyboard only moves on
						// through cal10.
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						if (GUI.Button ( new Rect (Screen.width / 2.75f, Screen.height / 4.15f, Screen.width / 2.92f, Screen.height / 14.28f ), ans, textField))
						{
								keyboard6 = TouchScreenKeyboard.Open(ans, TouchScreenKeyboardType.NumbersAndPunctuation);
						}
						
						if (keyboard6 != null)
						{
								ans = keyboard6.text;
								if (keyboard6.done)
								{
										keyboard6.active = false;
										cal10();
										ans = string.Empty;
								}
						}
				}
				
				else if (nPreg == 13)
				{
						GUI.Label(new Rect(r.width / 5.5f, r.height / 25f , r.width / 1.415f ,r.height / 7.5f), quest[nPreg - 1].pregunta, label);
						
						if (GUI.Button ( new Rect (Screen.width / 2.75f, Screen.height / 4.15f, Screen.width / 2.92f, Screen.height / 14.28f ), ans, textField))
						{
								keyboard7 = TouchScreenKeyboard.Open(ans, TouchScreenKeyboardType.NumbersAndPunctuation);
						}
						
						if (keyboard7 != null)
						{
								ans = keyboard7.text;
								if (keyboard7.done)
								{
										keyboard7.active = false;
										cal10();
										ans = string.Empty;
										// Clearing show lets OnGUI draw the result from the next
										// frame on.
										show = false;
								}
						}
				}
				
				GUI.EndGroup();
		}
		
		void NewBackground (Texture2D b)
		{
		  // If called during a fade, that fade's half-shown texture drops out and the current one
		  // becomes the fading-out image.
		  previousBackground = textureBackground;
		  textureBackground = b;
		  crossfadeEnd = Time.time + crossfadeDuration;
		}
		
		void changeInfo ()
		{
		  // Increments before reading, so posTM[0] is never used here.
		  ind++;
		  tm2 = posTM[ind];
		}
		
		void calculoMedidor (float v)
		{
				
				// The total is raised before playUn runs, so the sound reflects the new total.
				toneladas = toneladas + v;
				
				playUn();
				
				// 55 tons sweeps 257 degrees; 1.1 tons turns the needle 5.14 degrees.
				float angle = (v / 55) * 257;
				
				tm = tm + angle;
				
				if (tm < 0)
						tm = 0;
				else if (tm > 308)
						tm = 308;
				
				// The label depends on the total: under 2 is low, 2 through 2.5 average, and above
				// 2.5 high.
				if (toneladas < 2)
				{
						if (idioma == "es")
								contaminante = "Poco contaminante";
						else
								contaminante = "Little pollution";
				}
				
				else if (toneladas >= 2 && toneladas <= 2.5)
				{
						if (idioma == "es")
								contaminante = "Contaminante promedio";
						else
								contaminante = "Average pollutant";
				}
				
				else if (toneladas > 2.5)
				{
						if (idioma == "es")
								contaminante = "Muy contaminante";
						else
								contaminante = "Severe pollution";
				}
				
		}
		
		void calculoMedidor2 (float v)
		{
				// 140 tons here sweeps 257 degrees, with the same 0 to 308 limit as the first
				// needle.
				float angle = (v / 140) * 257;
				
				tm2 = tm2 + angle;
				
				if (tm2 < 0)
						tm2 = 0;
				else if (tm2 > 308)
						tm2 = 308;
		}
		
		void calculoTermo (float v)
		{
				terPor = terPor + v;
				
				// Only the top is capped; a negative answer can push terPor below 0.
				if (terPor > 100)
						terPor = 100;
						
				if (grados == "f")
						fare = terPor * 9/5 + 32;
						
				// Backgrounds change only inside these bands; values in the gaps keep the current
				// one. Each call that lands in a band restarts the fade, even with the same
				// texture. For example, 0 + 6 falls in the first band and picks backs[0].
				if (terPor >= 5 && terPor < 8)
				{
						back = backs[0];
						NewBackground (back);
				}
				
				else if (terPor >= 11 && terPor < 14)
				{
						back = backs[1];
						NewBackground (back);
				}
				
				else if (terPor >= 17 && terPor < 20)
				{
						back = backs[2];
						NewBackground (back);
				}
				
				else if (terPor >= 23)
				{
						back = backs[3];
						NewBackground (back);
				}
				
		}

		void cal1(int p)
		{
				// The sound plays while the total is still 0, so it is always unc1 here.
				personas = p;
				nPreg++;
				
				changeInfo();
				
				playUn();
		}
		
		void cal2(float c)
		{
				// This computes monthly consumption ÷ 85 × 0.0771 ÷ 1000, per person, times 12
				// months. With 170 and 2 people: 2 × 0.0771 / 1000 / 2 × 12 ≈ 0.000925 t. Question 1
				// accepts no personas of 0.
				float calc = c / 85;
				
				calc = calc * 0.0771f;
				
				calc = calc / 1000;
				
				calc = calc / personas;
				
				calc = calc * 12;
				
				calculoMedidor(calc);
				// Tons are scaled by 1.8 for the thermometer, so 1 ton raises it 1.8 points.
				calculoTermo(calc * 1.8f);
				
				nPreg++;
				
				changeInfo();
		}
		
		void cal3(int hv)
		{
				// Option 0 goes to question 4 and option 1 jumps to question 6, skipping 4 and 5.
				// Any other index stays on question 3 but still advances ind.
				if (hv == 0)
						nPreg++;
				else if (hv == 1)
				{
						nPreg += 3;
				}
				
				playUn();
				
				changeInfo();
		}
		
		void cal4(int tg)
		{
				// The index is stored for cal5 to use on question 5.
				tipoGasolina = tg;
				nPreg++;
				
				playUn();
				
				changeInfo();
		}
		
		void cal5(float g)
		{
				float calc = 0;
				
				// Each branch divides by a base, multiplies by a factor, divides by 1000 and
				// multiplies by 52. For type 0, an answer of 6980 gives 10 × 2.737 / 1000 × 52 ≈
				// 1.423 t. Type 3 uses the same numbers as type 0. Any other type leaves 0 but
				// still moves on.
				if (tipoGasolina == 0)
				{
						calc = g / 698;
				
						calc = calc * 2.737f;
				
						calc = calc / 1000;
				
						calc = calc * 52;
				}
				
				else if (tipoGasolina == 1)
				{
						calc = g / 698;
				
						calc = calc * 2.315f;
				
						calc = calc / 1000;
				
						calc = calc * 52;
				}
				
				else if (tipoGasolina == 2)
				{
						calc = g / 315;
				
						calc = calc * 1.645f;
				
						calc = calc / 1000;
				
						calc = calc * 52;
				}
				
				else if (tipoGasolina == 3)
				{
						calc = g / 698;
				
						calc = calc * 2.737f;
				
						calc = calc / 1000;
				
						calc = calc * 52;
				}
				
				calculoMedidor(calc);
				calculoTermo(calc * 1.8f);
				
				nPreg++;
				
				changeInfo();
		}
		
		void cal6(float km)
		{
				// For 10: 10 × 365 × 1.11 = 4051.5, then / 1000 / 50 ≈ 0.081 t.
				km = km * 365 * 1.11f;
				
				km = km / 1000;
				
				km = km / 50f;
				
				calculoMedidor(km);
				calculoTermo(km * 1.8f);
				
				nPreg++;
				
				changeInfo();
		}
		
		void cal7(int go)
		{
				// Option 0 goes to question 8, option 1 skips to question 9, and any other index
				// stays on question 7.
				if (go == 0)
						nPreg++;
				else if (go == 1)
				{
						nPreg += 2;
				}
				
				playUn();
				
				changeInfo();
		}
		
		void cal8(float g)
		{
				// For 900 with 2 people: 900 / 450 × 1.613 / 1000 / 2 ≈ 0.0016 t. There is no
				// yearly multiplier and no changeInfo call here.
				float calc = g;
				
				calc = calc / 450;
				
				calc = calc * 1.613f;
				
				calc = calc / 1000;
				
				calc = calc / personas;
				
				calculoMedidor(calc);
				calculoTermo(calc * 1.8f);
				
				nPreg++;
		}
		
		void cal9(int ts)
		{
				float calc = 0;
				
				if (ts == 0)
				{
						calc = 0.15f;
				}
				
				else if (ts == 1)
				{
						calc = 0.055f;
				}
				
				else if (ts == 2)
				{
						calc = 0.15f;
				}
				
				// Every path adds 0.15, so options 0 and 2 give 0.30, option 1 gives 0.205, and
				// any other index gives 0.15.
				calc = calc + 0.15f;
				
				calculoMedidor(calc);
				calculoTermo(calc * 1.8f);
				
				nPreg++;
				
		}
		
		void cal10()
		{
				// Moves to the next question and plays the sound without adding tons.
				nPreg++;
				playUn();
		}
		
		void playUn()
		{
				// Negative totals and totals of 10 or more both fall through to unc3.
				if (toneladas >= 0 && toneladas < 5)
						unc1.Play();
				else if (toneladas >= 5 && toneladas < 10)
						unc2.Play();
				else
						unc3.Play();
		}

}
