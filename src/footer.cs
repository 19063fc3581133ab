/*
 * Drives a weather screen's immediate-mode GUI: one full-screen panel whose content depends on
 * actualFilter, which the tab buttons switch between region and city forecasts, a comments view,
 * satellite imagery and a text panel filled from infoEfe. Start picks textures and labels from the
 * "idioma" preference. It then launches coroutines that wait for forecast data and download the
 * infoEfe fields, an update stamp, and satellite stills and frames. Other scripts hand in region
 * and city data through setFore and setForeC, and OnGUI renders it on every pass. Update turns
 * mouse drags and arrow keys into page changes of a five-day strip, which SmoothMove2 animates
 * through the shared x and i fields, with change refreshing the page dots.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using System.Collections.Generic;

public class footer : MonoBehaviour
{
	/// <summary>
	/// Query parameters are appended straight onto these: "lan=" for the first two, "type=" for
	/// url3, and "type=" plus "&amp;num=" for the url4 frame requests.
	/// </summary>
	string url = "http://weather-feed.example/data/getefe.php?";
	string url2 = "http://weather-feed.example/data/gettime.php?";
	string url3 = "http://weather-feed.example/data/satellite.php?";
	string url4 = "http://weather-feed.example/data/satelliteanim.php?";

	/// <summary>
	/// Awake sets this to the running instance, so it holds whichever footer woke last.
	/// </summary>
	public static footer F;
	public OnlineMaps api;
	public OnlineMapsTextureControl OMTC;
	/// <summary>
	/// setFore and setForeC replace these lists. OnGUI reads max/min pairs at indices 11/12, 15/16,
	/// 19/20 and 23/24, so each forecast list needs at least 25 entries. The am/pm lists need at
	/// least four.
	/// </summary>
	public List<string> forecast = new List<string>();
	public List<string> forecastC = new List<string>();
	public List<string> amP = new List<string>();
	public List<string> pmP = new List<string>();
	public List<string> amPC = new List<string>();
	public List<string> pmPC = new List<string>();
	/// <summary>
	/// setD derives four day headers from forecast[2..5]. extD holds the last two characters and
	/// strD the first three, and both forecast panels use them.
	/// </summary>
	string[] extD = new string[4];
	string[] strD = new string[4];

	public Texture2D back;
	public Texture2D backI;
	public Texture2D backR;
	public Texture2D backRI;
	public Texture2D backSat;
	public Texture2D backSatI;
	public Texture2D backEfe;
	public Texture2D backEfeI;

	/// <summary>
	/// x is the strip's horizontal offset in pixels. Update keeps i between 0 and -4, so -i is the
	/// strip page currently shown.
	/// </summary>
	public float x;
	public int i;
	bool isMoving;
	Vector3 movement;
	Vector3 last;
	/// <summary>
	/// OnGUI compares this against five string values, and each setFilter method assigns one of
	/// them.
	/// </summary>
	[HideInInspector] public string actualFilter = "region";

	public Font euro;
	string dia, tarde, noche, diaC, tardeC, nocheC, place, placeC, uv, max, min, uvC, maxC, minC;

	public regionsCR RCR;
	public citiesCR CCR;
	public getComentsPos GCP;
	string idioma, grados, tt, tn;
	public string td;
	public bool showC = true;

	public Texture2D footerP;
	public sendComentP SCP;

	public GUIStyle close;
	public Texture2D[] buttons;
	public Texture2D[] buttonsI;
	public Texture2D[] buttonsAct;
	public Texture2D[] buttonsActI;
	/// <summary>
	/// Each slot holds the texture drawn for one button, either its normal or its active variant:
	/// slots 0–2 and 4–5 are tabs, slot 3 is the comment button, and slots 6–9 are the satellite
	/// choices.
	/// </summary>
	Texture2D[] buttonsF;

	public string grdSym;

	Texture2D[] point;
	public Texture2D pointE;
	public Texture2D pointF;

	public bool comenting;
	bool help;
	public Texture2D helpT;
	public Texture2D helpTI;

	public Renderer mapCR;
	public Material mapR;
	public Material mapC;

	public string maT, miT;

	public Texture2D cargandoT;
	public Texture2D cargandoTI;

	public string[] efeText;
	public string[] efeTextI;
	public GUIStyle labelAct;
	/// <summary>
	/// getEfe fills this by position. Entries 0–3 are shown beside efeText labels, entry 4 as free
	/// text, and entry 5 is parsed as a moonLaps index.
	/// </summary>
	public string[] infoEfe = new string[6];
	string lastUpd = string.Empty;

	Texture2D sv, sir;
	/// <summary>
	/// These turn true only after getSVA and getSIRA have tried all five frames. The satellite
	/// image is drawn only when both are set.
	/// </summary>
	bool svReady = false, sirReady = false;
	public List<Texture2D> svA = new List<Texture2D>();
	public List<Texture2D> sirA = new List<Texture2D>();
	Texture finalS;
	public Texture2D[] moonLaps;
	Texture2D finalML;

	void Awake ()
	{
		F = this;
	}

	void Start ()
	{
		// When the "idioma" preference is anything but "es", each textured element and label array
		// is overwritten by its alternate. buttonsI, buttonsActI and efeTextI must therefore be at
		// least as long as the arrays they replace.
		idioma = PlayerPrefs.GetString ("idioma");
		grados = PlayerPrefs.GetString ("grados");
		if (idioma != "es") {
			back = backI;
			backR = backRI;
			backSat = backSatI;
			backEfe = backEfeI;
			helpT = helpTI;
			maT = "Max";
			miT = "Min";
			cargandoT = cargandoTI;
			for (int i = 0; i < buttons.Length; i++) {
				buttons [i] = buttonsI [i];
				buttonsAct [i] = buttonsActI [i];
			}
			for (int i = 0; i < efeText.Length; i++) {
				efeText [i] = efeTextI [i];
			}
		} 
		// The first region tab and the still-image button at slot 6 start highlighted, matching
		// the initial "region" filter and getSV showing sv first. This needs buttons to hold at
		// least seven entries.
		buttonsF = new Texture2D[buttons.Length];
		buttonsF [0] = buttonsAct [0];
		for (int i = 1; i < buttonsF.Length; i++) {
			buttonsF [i] = buttons [i];
		}
		buttonsF [6] = buttonsAct [6];
		if (idioma == "es") {
			tt = "Tarde";
			tn = "Noche";
		} else {
			td = "Day";
			tt = "Afternoon";
			tn = "Night";
		}
		x = 0;
		// The point array must exist before change fills it with the dot textures for the current
		// page.
		point = new Texture2D[5];
		change ();
		// These coroutines run side by side, and each download waits on its own request.
		StartCoroutine (setD ());
		StartCoroutine (getEfe ());
		StartCoroutine (getSV ());
		StartCoroutine (getSIR ());
		StartCoroutine (getSVA ());
		StartCoroutine (getSIRA ());
	}

	IEnumerator setD ()
	{
		// This reads forecast[0] and the last entry, so the list must be non-empty when Start
		// launches it. Waiting stops as soon as either entry is non-empty.
		while (forecast [0] == string.Empty && forecast [forecast.Count - 1] == string.Empty) {
			yield return 0;
		}
		// Example: a 10-character entry "Tuesday 05" gives extD "05" via Remove(0, 8) and strD
		// "Tue". Entries shorter than three characters throw.
		int length = forecast [2].Length;
		extD [0] = forecast [2].Remove (0, length - 2);
		strD [0] = forecast [2].Substring (0, 3);
		length = forecast [3].Length;
		extD [1] = forecast [3].Remove (0, length - 2);
		strD [1] = forecast [3].Substring (0, 3);
		length = forecast [4].Length;
		extD [2] = forecast [4].Remove (0, length - 2);
		strD [2] = forecast [4].Substring (0, 3);
		length = forecast [5].Length;
		extD [3] = forecast [5].Remove (0, length - 2);
		strD [3] = forecast [5].Substring (0, 3);
	}

	void setFilterR ()
	{
		// Every filter switch resets the zoom and clears both 2D and 3D markers before the new
		// view builds its own. Without the clearing, markers from the previous view would stay on
		// the map.
		zoomMaps.ZM.ResetZoom ();
		actualFilter = "region";
		mapCR.material = mapR;
		api.RemoveAllMarkers ();
		OMTC.RemoveAllMarker3D ();
		RCR.createAll ();
	}

	void setFilterC ()
	{
		zoomMaps.ZM.ResetZoom ();
		actualFilter = "ciudad";
		mapCR.material = mapC;
		api.RemoveAllMarkers ();
		OMTC.RemoveAllMarker3D ();
		CCR.createAll ();
	}

	void setFilterCom ()
	{
		zoomMaps.ZM.ResetZoom ();
		actualFilter = "comentario";
		mapCR.material = mapC;
		api.RemoveAllMarkers ();
		OMTC.RemoveAllMarker3D ();
		GCP.createAll ();
	}

	void setFilterSat ()
	{
		// Unlike the other switches, the satellite and efemerides views keep the current map
		// material and create no markers.
		zoomMaps.ZM.ResetZoom ();
		actualFilter = "satelite";
		api.RemoveAllMarkers ();
		OMTC.RemoveAllMarker3D ();
	}

	void setFilterEfe ()
	{
		zoomMaps.ZM.ResetZoom ();
		actualFilter = "efemerides";
		api.RemoveAllMarkers ();
		OMTC.RemoveAllMarker3D ();
	}

	void Update ()
	{
		// showC drops to false once both marker builders report ready. It then stays false, which
		// removes the loading overlay and enables the help button.
		if (showC && RCR.isReady && CCR.isReady) {
			showC = false;
		}
		float dir = Input.GetAxis ("Mouse X");
		// The press frame only records the start position. While the button is held, the
		// horizontal axis sign picks the direction: moving right steps i toward 0, moving left
		// steps it toward -4.
		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			last = Input.mousePosition;
		} else if (dir > 0 && Input.GetKey (KeyCode.Mouse0)) {
			movement = Input.mousePosition - last;

			// last is refreshed every dragging frame, so the 30-pixel threshold applies to motion
			// within a single frame, not to the whole drag.
			if (!isMoving && movement.magnitude >= 30) {
				if (i < 0) {
					i++;
					// Example: with Screen.width 1020 the page width is 300, so stepping from i =
					// -2 to -1 animates x from its current value to -300.
					StartCoroutine (SmoothMove2 (x, Screen.width / 3.4f * i, 1));
				}
			}
			last = Input.mousePosition;
		} else if (dir < 0 && Input.GetKey (KeyCode.Mouse0)) {
			movement = Input.mousePosition - last;
			// A leftward drag must also move at least 30 pixels to turn a page.
			if (!isMoving && movement.magnitude >= 30) {
				if (i > -4) {
					i--;
					StartCoroutine (SmoothMove2 (x, Screen.width / 3.4f * i, 1));
				}
			}
			last = Input.mousePosition;
		}
		// StartCoroutine runs SmoothMove2 up to its first yield immediately, so isMoving is
		// already true here if a drag started a move this frame. A held arrow key steps again only
		// once the previous move ends.
		if (Input.GetKey (KeyCode.RightArrow) && !isMoving) {
			if (i < 0) {
				i++;
				StartCoroutine (SmoothMove2 (x, Screen.width / 3.4f * i, 1));
			}
		} else if (Input.GetKey (KeyCode.LeftArrow) && !isMoving) {
			if (i > -4) {
				i--;
				StartCoroutine (SmoothMove2 (x, Screen.width / 3.4f * i, 1));
			}
		}
	}

	void OnGUI ()
	{
		// While help is open, only the help screen and its close button are drawn.
		if (help) {
			GUIHelp ();
			return;
		}
		GUI.depth = 1;
		GUI.skin.font = euro;
		GUI.skin.label.normal.textColor = Color.white;
		if (actualFilter == "region") {
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), back);
			// Font sizes scale with screen size through integer division. For 1920×1080,
			// (1920+1080)/70 gives 42.
			GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
			GUI.Label (new Rect (Screen.width / 1.455f, Screen.height / 4.3f, Screen.width / 3.63f, Screen.height / 25), place);
			GUI.skin.label.fontSize = (Screen.width + Screen.height) / 40;
			GUI.Label (new Rect (Screen.width / 1.433f, Screen.height / 3.48f, Screen.width / 10.5f, Screen.height / 13), max);
			GUI.Label (new Rect (Screen.width / 1.1775f, Screen.height / 3.48f, Screen.width / 10.5f, Screen.height / 13), min);
			GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
			if (grados == "c") {
				GUI.Label (new Rect (Screen.width / 1.24f, Screen.height / 2.8f, Screen.width / 30, Screen.height / 22), grdSym + "C");
			} else {
				GUI.Label (new Rect (Screen.width / 1.24f, Screen.height / 2.8f, Screen.width / 30, Screen.height / 22), grdSym + "F");
			}
			GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
			GUI.Label (new Rect (Screen.width / 1.06f, Screen.height / 2.3f, Screen.width / 23, Screen.height / 20), uv);
			// The outer group clips to one day's width. The inner group is five days wide and
			// shifted by x, so only the day at page -i is visible.
			Rect rTemp = new Rect (Screen.width / 1.48f, Screen.height / 1.83f, Screen.width / 3.4f, Screen.height / 2.5f);
			GUI.BeginGroup (rTemp);
			Rect rect2 = new Rect (x, 0, rTemp.width * 5, rTemp.height);
			GUI.BeginGroup (rect2);
			// dayW equals rTemp.width, which is why shifting x by one page width moves exactly one
			// day.
			float dayW = rect2.width / 5;
			for (int i = 0; i < 5; i++) {
				if (i == 0) {
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 80;
					if (idioma == "es") {
						// The weekday abbreviation comes from the "es-ES" culture, and its first
						// character is upper-cased.
						string dT = DateTime.Now.ToString ("ddd", new CultureInfo ("es-ES"));
						dT = char.ToUpper (dT [0]) + dT.Substring (1);
						GUI.Label (new Rect (dayW / 9 + dayW * i, 0, dayW / 6.5f, rect2.height / 6.8f), dT);
					} else {
						string dT = DateTime.Now.ToString ("ddd");
						dT = char.ToUpper (dT [0]) + dT.Substring (1);
						GUI.Label (new Rect (dayW / 9 + dayW * i, 0, dayW / 6.5f, rect2.height / 6.8f), DateTime.Now.ToString ("ddd"));
					}
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 55;
					GUI.Label (new Rect (dayW / 3.8f + dayW * i, 0, dayW / 5.5f, rect2.height / 6.8f), DateTime.Now.ToString ("dd"));
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 90;
					// The first column shows today's date and the three text periods passed to
					// setFore, labelled by td, tt and tn.
					GUI.Label (new Rect (0 + dayW * i, rect2.height - Screen.height / 3f, dayW, Screen.height / 3f), td + ": " + dia 
						+ "\n\n" + tt + ": " + tarde + "\n\n" + tn + ": " + noche);
				} else {
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 80;
					GUI.Label (new Rect (dayW / 9 + dayW * i, 0, dayW / 6.5f, rect2.height / 6.8f), strD [i - 1]);
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 55;
					GUI.Label (new Rect (dayW / 3.8f + dayW * i, 0, dayW / 5.5f, rect2.height / 6.8f), extD [i - 1]);
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 90;
					// Columns 1–4 use the am/pm lists at i-1. For i = 2, max and min come from
					// forecast[15] and forecast[16].
					GUI.Label (new Rect (0 + dayW * i, rect2.height - Screen.height / 3f, dayW, Screen.height / 3f), "AM: " + amP [i - 1] 
						+ "\n\nPM: " + pmP [i - 1] + "\n\n" + maT + ": " + forecast [(i - 1) * 4 + 11] 
						+ "        " + miT + ": " + forecast [(i - 1) * 4 + 12]);
				}
			}
			GUI.EndGroup ();
			GUI.EndGroup ();
			for (int i = 0; i < 5; i++) {
				// The five dots sit side by side, and change makes the one at index -i filled.
				GUI.DrawTexture (new Rect (Screen.width / 1.2f + (Screen.width / 60) * i, Screen.height / 1.78f, Screen.width / 75.29f, Screen.height / 47.05f), point [i]);
			}
		} else if (actualFilter == "ciudad") {
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), back);
			GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
			GUI.Label (new Rect (Screen.width / 1.455f, Screen.height / 4.3f, Screen.width / 3.63f, Screen.height / 25), placeC);
			GUI.skin.label.fontSize = (Screen.width + Screen.height) / 40;
			GUI.Label (new Rect (Screen.width / 1.433f, Screen.height / 3.48f, Screen.width / 10.5f, Screen.height / 13), maxC);
			GUI.Label (new Rect (Screen.width / 1.1775f, Screen.height / 3.48f, Screen.width / 10.5f, Screen.height / 13), minC);
			GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
			if (grados == "c") {
				GUI.Label (new Rect (Screen.width / 1.24f, Screen.height / 2.8f, Screen.width / 30, Screen.height / 22), grdSym + "C");
			} else {
				GUI.Label (new Rect (Screen.width / 1.24f, Screen.height / 2.8f, Screen.width / 30, Screen.height / 22), grdSym + "F");
			}
			GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
			GUI.Label (new Rect (Screen.width / 1.06f, Screen.height / 2.3f, Screen.width / 23, Screen.height / 20), uvC);
			Rect rTemp2 = new Rect (Screen.width / 1.48f, Screen.height / 1.83f, Screen.width / 3.4f, Screen.height / 2.5f);
			GUI.BeginGroup (rTemp2);
			Rect rect2 = new Rect (x, 0, rTemp2.width * 5, rTemp2.height);
			GUI.BeginGroup (rect2);
			float dayW = rect2.width / 5;
			for (int i = 0; i < 5; i++) {
				if (i == 0) {
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
					if (idioma == "es") {
						string dT = DateTime.Now.ToString ("ddd", new CultureInfo ("es-ES"));
						dT = char.ToUpper (dT [0]) + dT.Substring (1);
						GUI.Label (new Rect (dayW / 9 + dayW * i, 0, dayW / 6.5f, rect2.height / 6.8f), dT);
					} else {
						string dT = DateTime.Now.ToString ("ddd");
						dT = char.ToUpper (dT [0]) + dT.Substring (1);
						GUI.Label (new Rect (dayW / 9 + dayW * i, 0, dayW / 6.5f, rect2.height / 6.8f), dT);
					}
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 55;
					GUI.Label (new Rect (dayW / 3.8f + dayW * i, 0, dayW / 5.5f, rect2.height / 6.8f), DateTime.Now.ToString ("dd"));
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 90;
					GUI.Label (new Rect (0 + dayW * i, rect2.height - Screen.height / 3f, dayW, Screen.height / 3f), td + ": " + diaC 
						+ "\n\n" + tt + ": " + tardeC + "\n\n" + tn + ": " + nocheC);
				} else {
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
					GUI.Label (new Rect (dayW / 9 + dayW * i, 0, dayW / 6.5f, rect2.height / 6.8f), strD [i - 1]);
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 55;
					GUI.Label (new Rect (dayW / 3.8f + dayW * i, 0, dayW / 5.5f, rect2.height / 6.8f), extD [i - 1]);
					GUI.skin.label.fontSize = (Screen.width + Screen.height) / 90;
					GUI.Label (new Rect (0 + dayW * i, rect2.height - Screen.height / 3f, dayW, Screen.height / 3f), "AM: " + amPC [i - 1] 
						+ "\n\nPM: " + pmPC [i - 1] + "\n\n" + maT + ": " + forecastC [(i - 1) * 4 + 11] 
						+ "        " + miT + ": " + forecastC [(i - 1) * 4 + 12]);
				}
			}
			GUI.EndGroup ();
			GUI.EndGroup ();
			for (int i = 0; i < 5; i++) {
				GUI.DrawTexture (new Rect (Screen.width / 1.2f + (Screen.width / 60) * i, Screen.height / 1.78f, Screen.width / 75.29f, Screen.height / 47.05f), point [i]);
			}
		} else if (actualFilter == "comentario") {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), backR);
			// The comment button disappears while a comment is in progress. Pressing it tells the
			// sendComentP on "Coment Pos" to start showing.
			if (!comenting) {
				GUI.DrawTexture (new Rect (Screen.width / 1.29f, Screen.height / 1.735f, Screen.width / 9.55f, Screen.height / 13.33f), buttonsF [3]);
				if (GUI.Button (new Rect (Screen.width / 1.29f, Screen.height / 1.735f, Screen.width / 9.55f, Screen.height / 13.33f), string.Empty, new GUIStyle ())) {
					comenting = true;
					GameObject.Find ("Coment Pos").GetComponent<sendComentP> ().startShow (comenting);
				}
			}
		} else if (actualFilter == "satelite") {
			// Draw order matters: the loading texture goes first, the satellite image is drawn
			// over it once both frame sets are ready, and backSat frames everything on top.
			GUI.DrawTexture (new Rect (-Screen.width / 6.5f, 0, Screen.width, Screen.height), cargandoT);
			if (svReady && sirReady) {
				GUI.DrawTexture (new Rect (-Screen.width / 3.9f, Screen.height - Screen.height / 0.78f, Screen.width / 0.94f, Screen.height / 0.78f), finalS);
			}
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), backSat);
			GUI.DrawTexture (new Rect (Screen.width / 1.5f, Screen.height / 1.9f, Screen.width / 6.4f, Screen.height / 9.3f), buttonsF [6]);
			if (GUI.Button (new Rect (Screen.width / 1.5f, Screen.height / 1.9f, Screen.width / 6.4f, Screen.height / 9.3f), string.Empty, new GUIStyle ())) {
				// The four satellite buttons act as a radio group: only the pressed slot among 6–9
				// gets its active texture.
				for (int i = 6; i < 10; i++) {
					if (i == 6) {
						buttonsF [i] = buttonsAct [i];
					} else {
						buttonsF [i] = buttons [i];
					}
				}
				// StopCoroutine with a name stops only coroutines started by that same name, which
				// is why the animations are launched with string names.
				StopCoroutine ("AnimSV");
				StopCoroutine ("AnimSIR");
				finalS = sv;
			}
			GUI.DrawTexture (new Rect (Screen.width / 1.2f, Screen.height / 1.9f, Screen.width / 6.4f, Screen.height / 9.3f), buttonsF [7]);
			if (GUI.Button (new Rect (Screen.width / 1.2f, Screen.height / 1.9f, Screen.width / 6.4f, Screen.height / 9.3f), string.Empty, new GUIStyle ())) {
				for (int i = 6; i < 10; i++) {
					if (i == 7) {
						buttonsF [i] = buttonsAct [i];
					} else {
						buttonsF [i] = buttons [i];
					}
				}
				StopCoroutine ("AnimSIR");
				StartCoroutine ("AnimSV");
			}
			GUI.DrawTexture (new Rect (Screen.width / 1.5f, Screen.height / 1.5f, Screen.width / 6.4f, Screen.height / 9.3f), buttonsF [8]);
			if (GUI.Button (new Rect (Screen.width / 1.5f, Screen.height / 1.5f, Screen.width / 6.4f, Screen.height / 9.3f), string.Empty, new GUIStyle ())) {
				for (int i = 6; i < 10; i++) {
					if (i == 8) {
						buttonsF [i] = buttonsAct [i];
					} else {
						buttonsF [i] = buttons [i];
					}
				}
				StopCoroutine ("AnimSV");
				StopCoroutine ("AnimSIR");
				finalS = sir;
			}
			GUI.DrawTexture (new Rect (Screen.width / 1.2f, Screen.height / 1.5f, Screen.width / 6.4f, Screen.height / 9.3f), buttonsF [9]);
			if (GUI.Button (new Rect (Screen.width / 1.2f, Screen.height / 1.5f, Screen.width / 6.4f, Screen.height / 9.3f), string.Empty, new GUIStyle ())) {
				for (int i = 6; i < 10; i++) {
					if (i == 9) {
						buttonsF [i] = buttonsAct [i];
					} else {
						buttonsF [i] = buttons [i];
					}
				}
				StopCoroutine ("AnimSV");
				StartCoroutine ("AnimSIR");
			}
		} else if (actualFilter == "efemerides") {
			// Entries 0–3 appear beside the first two efeText labels. Entry 4 is drawn as a
			// free-text block with top-left alignment.
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), backEfe);
			GUI.skin.label.fontSize = (Screen.width + Screen.height) / 45;
			GUI.Label (new Rect (Screen.width / 1.43f, Screen.height / 2.95f, Screen.width / 3.5f, Screen.height / 13), efeText [0] + ": " + infoEfe [0]);
			GUI.Label (new Rect (Screen.width / 1.43f, Screen.height / 2.4f, Screen.width / 3.5f, Screen.height / 13), efeText [1] + ": " + infoEfe [1]);
			GUI.Label (new Rect (Screen.width / 1.43f, Screen.height / 1.7f, Screen.width / 3.5f, Screen.height / 13), efeText [0] + ": " + infoEfe [2]);
			GUI.Label (new Rect (Screen.width / 1.43f, Screen.height / 1.5f, Screen.width / 3.5f, Screen.height / 13), efeText [1] + ": " + infoEfe [3]);
			// infoEfe[5] is parsed as an index into moonLaps on every GUI pass. It must be a whole
			// number within that array's range, or the pass throws; it is the sixth field getEfe
			// fills.
			int phase = int.Parse (infoEfe [5]);
			GUI.DrawTexture (new Rect (Screen.width / 1.46f, Screen.height / 1.25f, Screen.width / 16.5f, Screen.height / 10.31f), moonLaps [phase]);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label (new Rect (Screen.width / 1.31f, Screen.height / 1.2f, Screen.width / 4.5f, Screen.height / 8), string.Empty + infoEfe [4]);
		}
		// Pressing any tab ends commenting and informs sendComentP. The two loops then highlight
		// only the pressed slot across both tab rows, so a top-row tab also clears the bottom-row
		// highlight.
		for (int i = 0; i < 3; i++) {
			GUI.DrawTexture (new Rect (Screen.width / 1.51f + (Screen.width / 9f) * i, Screen.height / 200f, Screen.width / 9.55f, Screen.height / 13.33f), buttonsF [i]);
			if (GUI.Button (new Rect (Screen.width / 1.51f + (Screen.width / 9f) * i, Screen.height / 200f, Screen.width / 9.55f, Screen.height / 13.33f), string.Empty, new GUIStyle ())) {
				comenting = false;
				GameObject.Find ("Coment Pos").GetComponent<sendComentP> ().startShow (comenting);
				for (int q = 0; q < 3; q++) {
					if (q == i) {
						buttonsF [q] = buttonsAct [q];
					} else {
						buttonsF [q] = buttons [q];
					}
				}
				for (int q = 4; q < 6; q++) {
					if (q == i) {
						buttonsF [q] = buttonsAct [q];
					} else {
						buttonsF [q] = buttons [q];
					}
				}
				// A filter is rebuilt only when it changes, so pressing the active tab does not
				// clear and recreate its markers.
				if (i == 0 && actualFilter != "region") {
					setFilterR ();
				}
				if (i == 1 && actualFilter != "ciudad") {
					setFilterC ();
				}
				if (i == 2 && actualFilter != "comentario") {
					setFilterCom ();
				}
			}
		}
		// The second tab row uses slots 4 and 5 and offsets its position by i-4.
		for (int i = 4; i < 6; i++) {
			GUI.DrawTexture (new Rect (Screen.width / 1.39f + (Screen.width / 9f) * (i - 4), Screen.height / 12f, Screen.width / 9.55f, Screen.height / 13.33f), buttonsF [i]);
			if (GUI.Button (new Rect (Screen.width / 1.39f + (Screen.width / 9f) * (i - 4), Screen.height / 12f, Screen.width / 9.55f, Screen.height / 13.33f), string.Empty, new GUIStyle ())) {
				comenting = false;
				GameObject.Find ("Coment Pos").GetComponent<sendComentP> ().startShow (comenting);
				for (int q = 0; q < 3; q++) {
					if (q == i) {
						buttonsF [q] = buttonsAct [q];
					} else {
						buttonsF [q] = buttons [q];
					}
				}
				for (int q = 4; q < 6; q++) {
					if (q == i) {
						buttonsF [q] = buttonsAct [q];
					} else {
						buttonsF [q] = buttons [q];
					}
				}
				if (i == 4 && actualFilter != "satelite") {
					setFilterSat ();
				}
				if (i == 5 && actualFilter != "efemerides") {
					setFilterEfe ();
				}
			}
		}
		// The help button is invisible and ignored while the loading overlay is shown.
		if (GUI.Button (new Rect (Screen.width / 1.15f, Screen.height / 1.125f, Screen.width / 10, Screen.height / 13), string.Empty, new GUIStyle ())) {
			if (!showC) {
				help = true;
			}
		}
		labelAct.fontSize = (Screen.width + Screen.height) / 100;
		// lastUpd stays empty until the update-stamp request in getEfe succeeds.
		GUI.Label (new Rect (Screen.width - Screen.width / 3.5f, Screen.height - Screen.height / 20f, Screen.width / 3.5f, Screen.height / 20), lastUpd, labelAct);

		// The loading overlay is drawn after every panel so it covers them. The close button is
		// drawn afterwards and stays on top.
		if (showC) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), cargandoT);
		}

		if (GUI.Button (new Rect (0, 0, Screen.width / 7.66f, Screen.height / 3.8f), string.Empty, close)) {
			// Closing from either the main view or help uses the same close style and rectangle.
			Application.LoadLevel ("main_menu");
		}
	}

	void GUIHelp ()
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), helpT);
		if (GUI.Button (new Rect (0, 0, Screen.width / 7.66f, Screen.height / 3.8f), string.Empty, close)) {
			help = false;
		}
	}

	IEnumerator getEfe ()
	{
		// The reply text is split into infoEfe.
		WWW www = new WWW (url + "lan=" + idioma);
		yield return www; // Wait until the download is done
		if (www.error != null) {
			print ("There was an error posting the high score: " + www.error);
		} else {
			// The reply is split on "|" into infoEfe by position; more than six fields overflows
			// its array and throws.
			string[] all = www.text.Split ("|" [0]);
			for (int i = 0; i < all.Length; i++) {
				infoEfe [i] = all [i];
			}
			// The update stamp is requested only after the first request succeeds. Its text is
			// shown as-is in the bottom-right label.
			www = new WWW (url2 + "lan=" + idioma);
			yield return www;
			if (www.error != null) {
				print ("There was an error posting the high score: " + www.error);
			} else {
				lastUpd = www.text;
			}
		}
	}

	IEnumerator getSV ()
	{
		WWW www = new WWW (url3 + "type=" + "SV");
		yield return www; // Wait until the download is done
		if (www.error != null) {
			print ("There was an error posting the high score: " + www.error);
		} else {
			// Only this still sets finalS on arrival, so SV is the default satellite image.
			sv = www.texture;
			finalS = sv;
		}
	}

	IEnumerator getSVA ()
	{
		// Frames 0–4 are fetched one after another. Failed frames are skipped, so svA can end with
		// fewer than five textures.
		for (int i = 0; i < 5; i++) {
			WWW www = new WWW (url4 + "type=" + "SV" + "&num=" + i);
			yield return www; // Wait until the download is done
			if (www.error != null) {
				print ("There was an error posting the high score: " + www.error);
			} else {
				svA.Add (www.texture);
			}
		}
		// This is set after all five attempts even if some failed, which lets the satellite view
		// show whatever arrived.
		svReady = true;
	}

	IEnumerator getSIR ()
	{
		WWW www = new WWW (url3 + "type=" + "SIR");
		yield return www; // Wait until the download is done
		if (www.error != null) {
			print ("There was an error posting the high score: " + www.error);
		} else {
			// sir is only stored. It appears once its still button is pressed.
			sir = www.texture;
		}
	}

	IEnumerator getSIRA ()
	{
		// This works like getSVA, for the SIR frames and sirReady.
		for (int i = 0; i < 5; i++) {
			WWW www = new WWW (url4 + "type=" + "SIR" + "&num=" + i);
			yield return www; // Wait until the download is done
			if (www.error != null) {
				print ("There was an error posting the high score: " + www.error);
			} else {
				sirA.Add (www.texture);
			}
		}
		sirReady = true;
	}

	IEnumerator AnimSV ()
	{
		while (svA.Count > 0) {
			// Frames are played from last to first at half-second steps and loop until stopped;
			// with no frame downloaded the animation ends at once.
			for (int i = svA.Count - 1; i >= 0; i--) {
				finalS = svA [i];
				yield return new WaitForSeconds (0.5f);
			}
		}
	}

	IEnumerator AnimSIR ()
	{
		while (sirA.Count > 0) {
			for (int i = sirA.Count - 1; i >= 0; i--) {
				// This uses the same reversed, half-second loop as AnimSV. Only
				// StopCoroutine("AnimSIR") ends it.
				finalS = sirA [i];
				yield return new WaitForSeconds (0.5f);
			}
		}
	}

	public void setFore (string d, string t, string n, List<string> f, List<string> a, List<string> p, string pl, string u, string mx, string mn)
	{
		// Other scripts call this to hand over region data. The list arguments are stored as
		// references, so later changes the caller makes to them appear here. setD reads the
		// forecast list once and does not recompute the day headers on later calls.
		dia = d;
		tarde = t;
		noche = n;
		forecast = f;
		amP = a;
		pmP = p;
		place = pl;
		uv = u;
		max = mx;
		min = mn;
	}

	public void setForeC (string d, string t, string n, List<string> f, List<string> a, List<string> p, string pl, string u, string mx, string mn)
	{
		// This is the city counterpart of setFore. Its data feeds only the "ciudad" panel.
		diaC = d;
		tardeC = t;
		nocheC = n;
		forecastC = f;
		amPC = a;
		pmPC = p;
		placeC = pl;
		uvC = u;
		maxC = mx;
		minC = mn;
	}

	IEnumerator SmoothMove2 (float startpos, float endpos, float seconds)
	{
		// isMoving blocks Update from starting another move until this one finishes.
		isMoving = true;
		float t = 0.0f;
		// t grows by the frame time divided by seconds, so a move with seconds = 1 lasts about one
		// second. The last pass has t just over 1, and SmoothStep clamps it, so x lands exactly on
		// endpos.
		while (t <= 1.0) {
			t += Time.deltaTime / seconds;
			x = Mathf.Lerp (startpos, endpos, Mathf.SmoothStep (0f, 1f, t));
			yield return 0;
		}
		isMoving = false;
		// The dots update only after the slide completes, not at its start.
		change ();
	}

	public void change ()
	{
		for (int i = 0; i < 5; i++) {
			// The dot at index -i is filled and the others are empty. For i = -3 only point[3]
			// uses pointF.
			if (i == this.i * -1) {
				point [i] = pointF;
			} else {
				point [i] = pointE;
			}
		}
	}
}
