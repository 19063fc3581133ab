/*
 * Drives a Unity main menu screen that shows the current temperature, a weather icon, a place name
 * and the date over a crossfading background, with a sliding panel of scene buttons drawn through
 * the immediate-mode GUI. Start, then ReloadTemp, calls api.FindLocation every 300 seconds with
 * the device location or fixed fallback coordinates. getT fetches a pipe-separated reading, sets
 * temp, condition, placePos and icon, and starts new background crossfades for both orientations.
 * The fail and showL flags are shared by the coroutines, getT and the retry buttons, and decide
 * whether OnGUI draws an error, a loading message or the reading. OnGUI picks the landscape or
 * portrait layout from orientationConfig.OC on every call, and each layout keeps its own
 * background, crossfade state and panel offset.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class mainMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the instance; if several exist, it holds whichever
    /// ran Awake last.
    /// </summary>
    public static mainMenu MM;

    /// <summary>
    /// Length in seconds of the landscape fade; NewBackground uses it to set crossfadeEnd, and
    /// landscape divides by it to get the alpha.
    /// </summary>
    public float crossfadeDuration = 1.0F;
    private Texture2D textureBackground;

    private Texture2D previousBackground;
    /// <summary>
    /// Time.time at which the current landscape fade finishes; while it lies in the future, both
    /// the previous and the current texture are drawn.
    /// </summary>
    private float crossfadeEnd;

    /// <summary>
    /// Starting landscape background, copied into textureBackground in Start; getT later overwrites
    /// it with whichever texture it picks.
    /// </summary>
    public Texture2D fondo; 

    /// <summary>
    /// Panel artwork drawn inside the sliding group; Start swaps in fondoBI when idioma is not
    /// "es".
    /// </summary>
    public Texture fondoB;
    public Texture fondoBI;

    /// <summary>
    /// The landscape variant sets fondosT, fondosT2 and fondosT3 and the portrait sets fondosTP,
    /// fondosT2P and fondosT3P, all indexed together by weather condition 0 to 4. Every array needs
    /// at least five entries in the same order as iconsT.
    /// </summary>
    public Texture2D[] fondosT;
    public Texture2D[] fondosT2;
    public Texture2D[] fondosT3;

    /// <summary>
    /// Weather icons, indexed 0 to 4 in the same order as the condition branches in getT.
    /// </summary>
    public Texture2D[] iconsT;

    public float crossfadeDurationP = 1.0F;
    private Texture2D textureBackgroundP;

    private Texture2D previousBackgroundP;
    private float crossfadeEndP;

    public Texture2D fondoP; 

    public Texture fondoBP;
    public Texture fondoBIP;

    public Texture2D[] fondosTP;
    public Texture2D[] fondosT2P;
    public Texture2D[] fondosT3P;

    private string url = "http://weather-feed.example/api/gettemp.php?";

    /// <summary>
    /// temp, condition and placePos are overwritten from each successful reply in getT; placePos
    /// starts empty so the Contains checks work before the first reply.
    /// </summary>
    private string temp;
    private string condition;
    string placePos=string.Empty;

    public GUIStyle label;
    public GUIStyle labelf;
    public Texture2D icon;

    /// <summary>
    /// True while a request is pending, which makes OnGUI draw the loading message; getT sets it
    /// false on both success and error.
    /// </summary>
    private bool showL=true;

    string idioma;
    string grados;

    /// <summary>
    /// Text that getT substitutes for the matching place names in placePos.
    /// </summary>
    public string cSJ, cL;

    public GameObject config;

    /// <summary>
    /// Set true by getT when the request errors, which makes OnGUI draw the retry button and lets
    /// Start's polling loop end.
    /// </summary>
    public bool fail=false;

    /// <summary>
    /// Horizontal offsets of the landscape and portrait panel groups: 0 is open and
    /// -Screen.width/1.28 or -Screen.width/1.265 is collapsed. A collapsed panel leaves a strip on
    /// the left edge that holds the toggle button.
    /// </summary>
    private float x,xP;


    public Texture2D retry;
    public Texture2D retryI;

    public GUIStyle close;

    public apiTemp2 api;


    void Awake()
    {
        MM = this;
    }

    /// <summary>
    /// Becomes true at the end of the first getT, whether it succeeds or fails; until then setLand,
    /// setPort and wait leave extendFore and showAlertM alone.
    /// </summary>
    public bool isReady;

    public void Update()
    {
        // Escape quits immediately, whatever the GUI is showing.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }


    /// <summary>
    /// Puts the landscape panel back at its collapsed offset for the current width, which also
    /// closes it if it was open. For example, a width of 1280 gives x = -1000, so 280 pixels of the
    /// panel stay visible.
    /// </summary>
    public void setLand()
    {
        x = -Screen.width / 1.28f;
        if (isReady)
        {
            extendFore.EF.show = true;
            showAlertM.SAM.hide = false;
        }
    }

    /// <summary>
    /// Portrait counterpart of setLand; for example, a width of 720 gives xP of about -569.2,
    /// leaving about 151 pixels visible.
    /// </summary>
    public void setPort()
    {
        xP = -Screen.width / 1.265f;
        if (isReady)
        {
            extendFore.EF.show = true;
            showAlertM.SAM.hide = false;
        }
    }

    // Use this for initialization
    IEnumerator Start()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so an unset idioma
        // takes the non-"es" textures and the English strings.
        idioma = PlayerPrefs.GetString("idioma");
        grados = PlayerPrefs.GetString("grados");

        // The swap happens before the first yield, so the panel and retry textures are in place
        // for the first OnGUI call.
        if (idioma != "es")
        {
            fondoB = fondoBI;
            fondoBP = fondoBIP;
            retry = retryI;
        }
        // The first background has no previous texture, so the first crossfade fades in from
        // nothing drawn beneath it.
        textureBackground = fondo;
        textureBackgroundP = fondoP;

        x = -Screen.width / 1.28f;
        xP = -Screen.width / 1.265f;

        // Started before the polling loop so that lastData can become non-zero on later passes.
        // The first pass waits while the service starts, so a fix it has is not missed.
        Input.location.Start();
        while (Input.location.status == LocationServiceStatus.Initializing)
            yield return 0;

        // Each pass sets fail false, requests a reading, waits 300 seconds and then checks fail,
        // so the loop ends only when the latest request errored during the wait. While the search
        // panel is showing, it just yields each frame.
        while (!fail)
        {
            if (!tempSearch.TS.showS)
            {
                fail = false;
                showL = true;
                // If either coordinate is exactly 0, the reading is treated as missing and the
                // fallback pair is used; longitude is always passed first.
                if (Input.location.lastData.longitude != 0 && Input.location.lastData.latitude != 0)
                {
                    api.FindLocation(Input.location.lastData.longitude, Input.location.lastData.latitude);
                }
                else
                {
                    api.FindLocation(-84.079704f, 9.932597f);
                }
                yield return new WaitForSeconds(300);
            }
            yield return 0;
        }
        // After a failure, polling moves to ReloadTemp, which keeps refreshing whether later
        // requests succeed or fail.
        StartCoroutine(ReloadTemp());

    }

    IEnumerator ReloadTemp()
    {
        while(true)
        {
            // The two alternatives together reduce to !showL, so the body runs whenever no request
            // is pending: after a reading arrives or after an error. While loading it only yields
            // frames.
            while ((fail && !showL) || (!fail && !showL))
            {
                if (!tempSearch.TS.showS)
                {
                    fail = false;
                    showL = true;
                    if (Input.location.lastData.longitude != 0 && Input.location.lastData.latitude != 0)
                    {
                        api.FindLocation(Input.location.lastData.longitude,Input.location.lastData.latitude);
                    }
                    else
                    {
                        api.FindLocation(-84.079704f, 9.932597f);
                    }
                    
                    yield return new WaitForSeconds(300);
                    print("Holi 5min");
                }
                yield return 0;
            }
            yield return 0;
        }
    }

    /// <summary>
    /// If none of the four orientation flags is set, nothing is drawn that frame.
    /// </summary>
    void OnGUI()
    {
        if (orientationConfig.OC.isPort || orientationConfig.OC.isPortUD)
        {
            portrait();
        }
        else if (orientationConfig.OC.isLandR || orientationConfig.OC.isLandL)
        {
            landscape();
        }
    }

    void landscape()
    {
        // The large size is set first for the temperature text and shrunk further down in the same
        // pass; integer division is used, for example 1280 + 720 gives 2000 / 12 = 166, then 2000
        // / 45 = 44 and 2000 / 60 = 33.
        label.fontSize = (Screen.width + Screen.height) / 12;
        Color originalColor = GUI.color;
        float t = 1;
        if (crossfadeEnd > Time.time)
        {
            // t runs from 0 to 1 across the fade. For example, with a duration of 1, crossfadeEnd
            // 10.0 and Time.time 9.75, t = 0.25: the old texture is drawn at alpha 0.75 under the
            // new one at 0.25. Once the fade ends, t stays 1 and only the current texture is
            // drawn.
            t = 1.0F - (crossfadeEnd - Time.time) / crossfadeDuration;
            if (previousBackground != null)
            {
                GUI.color = new Color(1, 1, 1, 1 - t);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), previousBackground, ScaleMode.ScaleAndCrop);
            }
        }
        GUI.color = new Color(1, 1, 1, t);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureBackground, ScaleMode.ScaleAndCrop);
        GUI.color = originalColor;

        // Close button pinned to the top-right corner; in landscape it is always active.
        if (GUI.Button(new Rect(Screen.width - Screen.width / 14.06f, 0, Screen.width / 14.06f, Screen.height / 7.27f), string.Empty, close))
        {
            Application.Quit();
        }
        // Branch order matters: an error outranks both the loading message and the reading.
        if (fail)
        {
            label.fontSize = (Screen.width + Screen.height) / 45;
            labelf.fontSize = (Screen.width + Screen.height) / 45;
            if (idioma == "es")
            {
                GUI.Label(new Rect(Screen.width / 1.58f, Screen.height / 15, Screen.width / 3.33f, Screen.height / 8f), "Fallo conexion a internet", labelf);
            }
            else
            {
                GUI.Label(new Rect(Screen.width / 1.58f, Screen.height / 15, Screen.width / 3.33f, Screen.height / 8f), "Internet Connection Failed", labelf);
            }
            GUI.DrawTexture(new Rect(Screen.width / 1.4f, Screen.height / 4.75f, Screen.width / 9.75f, Screen.height / 6.8f), retry);

            // The button has an empty style, so the retry texture drawn just above at the same
            // rect is the visible clickable area. Clicking shows the loading message and requests
            // a new reading at once.
            if (GUI.Button(new Rect(Screen.width / 1.4f, Screen.height / 4.75f, Screen.width / 9.75f, Screen.height / 6.8f), string.Empty, new GUIStyle()))
            {
                fail = false;
                showL = true;
                if (Input.location.lastData.longitude != 0 && Input.location.lastData.latitude != 0)
                {
                    api.FindLocation(Input.location.lastData.longitude, Input.location.lastData.latitude);
                }
                else
                {
                    api.FindLocation(-84.079704f, 9.932597f);
                }
            }
        }
        else if (!showL)
        {
            // temp is drawn with the large font set at the start of this method; the size is
            // reduced only after this label.
            GUI.Label(new Rect(Screen.width / 1.58f, Screen.height / 10, Screen.width / 3.33f, Screen.height / 5.33f), temp, label);
            GUI.DrawTexture(new Rect(Screen.width / 1.3f, Screen.height / 6f, Screen.width / 10.32f, Screen.height / 6.45f), icon);
            label.fontSize = (Screen.width + Screen.height) / 45;
            labelf.fontSize = (Screen.width + Screen.height) / 45;
            GUI.Label(new Rect(Screen.width / 1.7f, Screen.height / 3.5f, Screen.width / 2.53f, Screen.height / 20f), placePos, labelf);

        }
        else
        {
            label.fontSize = (Screen.width + Screen.height) / 45;
            labelf.fontSize = (Screen.width + Screen.height) / 45;
            if (idioma == "es")
            {
                GUI.Label(new Rect(Screen.width / 1.58f, Screen.height / 10, Screen.width / 3.33f, Screen.height / 5.33f), "Cargando temperatura", labelf);
            }
            else
            {
                GUI.Label(new Rect(Screen.width / 1.58f, Screen.height / 10, Screen.width / 3.33f, Screen.height / 5.33f), "Loading temperature", labelf);
            }
        }

        if (idioma == "es")
        {
            labelf.fontSize = (Screen.width + Screen.height) / 60;
            string curDate = DateTime.Now.ToString("dddd dd, MMMM yyyy", new CultureInfo("es-ES"));
            // Capitalises the first character of the weekday, then the first character two places
            // after the comma (the month after ", "). For example "weekday 05, month yyyy" becomes
            // "Weekday 05, Month yyyy"; the Spanish culture names need this because they come back
            // in lowercase.
            curDate = char.ToUpper(curDate[0]) + curDate.Substring(1);
            curDate = curDate.Substring(0, curDate.IndexOf(',') + 1) + " " + char.ToUpper(curDate[curDate.IndexOf(',') + 2]) + curDate.Substring(curDate.IndexOf(',') + 3);
            GUI.Label(new Rect(Screen.width / 1.7f, Screen.height / 3f, Screen.width / 2.53f, Screen.height / 20f), curDate, labelf);
        }
        else
        {
            labelf.fontSize = (Screen.width + Screen.height) / 60;
            // Uses the current culture, so the weekday and month names follow the device's
            // language.
            string curDate = DateTime.Now.ToString("dddd dd, MMMM yyyy");
            curDate = char.ToUpper(curDate[0]) + curDate.Substring(1);
            curDate = curDate.Substring(0, curDate.IndexOf(',') + 1) + " " + char.ToUpper(curDate[curDate.IndexOf(',') + 2]) + curDate.Substring(curDate.IndexOf(',') + 3);
            GUI.Label(new Rect(Screen.width / 1.8f, Screen.height / 3f, Screen.width / 2.35f, Screen.height / 20), curDate, labelf);
        }

        // When dontM is set, the date and reading stay visible but the whole panel, including its
        // toggle, is skipped.
        if (tempSearch.TS.dontM)
        {
            return;
        }

        // The group clips and offsets everything inside it by x, so child rects are laid out as if
        // the panel were at 0. For example, at width 1280 the toggle at pos.width/1.28 = 1000 sits
        // at screen x 0 while collapsed.
        Rect pos = new Rect(x, 0, Screen.width, Screen.height);
        GUI.BeginGroup(pos);
        GUI.DrawTexture(new Rect(0, 0, pos.width, pos.height), fondoB);
        if (GUI.Button(new Rect(pos.width / 1.28f, 0, pos.width / 8, pos.height / 5), string.Empty, new GUIStyle()))
        {
            // The exact-position checks ignore clicks while a slide is in progress. Opening hides
            // extendFore and showAlertM first; closing re-enables them through wait after the same
            // 0.5 seconds that the slide takes.
            if (Mathf.Approximately(x, -Screen.width / 1.28f))
            {
                orientationConfig.OC.isMoving = true;
                extendFore.EF.show = false;
                showAlertM.SAM.hide = true;
                StartCoroutine(SmoothMove(-Screen.width / 1.28f, 0, .5f));
            }
            else  if (Mathf.Approximately(x, 0))
            {
                orientationConfig.OC.isMoving = true;
                StartCoroutine(wait());
                StartCoroutine(SmoothMove(0, -Screen.width / 1.28f, .5f));
            }

        }
        // Invisible buttons placed over the areas of the panel artwork; each loads a scene by
        // name.
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 15, pos.width / 1.5f, pos.height / 8), string.Empty, new GUIStyle()))
        {
            Application.LoadLevel("Test");
        }
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 4.2f, pos.width / 1.5f, pos.height / 8), string.Empty, new GUIStyle()))
        {
            Application.LoadLevel("mapa2");
        }
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 2.45f, pos.width / 1.37f, pos.height / 8), string.Empty, new GUIStyle()))
        {
            Application.LoadLevel("calculadora");
        }
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 1.75f, pos.width / 2.15f, pos.height / 8), string.Empty, new GUIStyle()))
        {
            Application.LoadLevel("selectGame");
        }
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 1.37f, pos.width / 2.5f, pos.height / 10), string.Empty, new GUIStyle()))
        {
            tempSearch.TS.open();
        }

        // Setting dontM before activating config hides the panel on the following GUI passes while
        // the config object is shown.
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 1.17f, pos.width / 2.5f, pos.height / 10), string.Empty, new GUIStyle()))
        {
            tempSearch.TS.dontM = true;
            config.SetActive(true);
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Mirrors landscape with the P fields and portrait sizes. The close button here is skipped
    /// while showAlertM.SAM.hide is true, which is the case while the panel is open.
    /// </summary>
    void portrait()
    {
        label.fontSize = (Screen.width + Screen.height) / 12;
        Color originalColor = GUI.color;
        float t = 1;
        if (crossfadeEndP > Time.time)
        {
            t = 1.0F - (crossfadeEndP - Time.time) / crossfadeDurationP;
            if (previousBackgroundP != null)
            {
                GUI.color = new Color(1, 1, 1, 1 - t);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), previousBackgroundP, ScaleMode.ScaleAndCrop);
            }
        }
        GUI.color = new Color(1, 1, 1, t);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureBackgroundP, ScaleMode.ScaleAndCrop);
        GUI.color = originalColor;

        if (!showAlertM.SAM.hide && GUI.Button(new Rect(Screen.width - Screen.width / 8.79f, 0, Screen.width / 8.79f, Screen.height/11.63f), string.Empty, close))
        {
            Application.Quit();
        }
        if (fail)
        {
            label.fontSize = (Screen.width + Screen.height) / 45;
            labelf.fontSize = (Screen.width + Screen.height) / 45;
            if (idioma == "es")
            {
                GUI.Label(new Rect(Screen.width / 2.8f, Screen.height / 10, Screen.width / 1.7f, Screen.height / 8f), "Fallo conexion a internet", labelf);
            }
            else
            {
                GUI.Label(new Rect(Screen.width / 2.8f, Screen.height / 10, Screen.width / 1.7f, Screen.height / 8f), "Internet Connection Failed", labelf);
            }
            GUI.DrawTexture(new Rect(Screen.width / 1.8f, Screen.height / 5.5f, Screen.width / 4.25f, Screen.height / 15.6f), retry);

            if (GUI.Button(new Rect(Screen.width / 1.8f, Screen.height / 5.5f, Screen.width / 4.25f, Screen.height / 15.6f), string.Empty, new GUIStyle()))
            {
                fail = false;
                showL = true;
                if (Input.location.lastData.longitude != 0 && Input.location.lastData.latitude != 0)
                {
                    api.FindLocation(Input.location.lastData.longitude, Input.location.lastData.latitude);
                }
                else
                {
                    api.FindLocation(-84.079704f, 9.932597f);
                }
            }
        }
        else if (!showL)
        {
            GUI.Label(new Rect(Screen.width / 2.8f, Screen.height / 10, Screen.width / 1.7f, Screen.height / 8f), temp, label);
            GUI.DrawTexture(new Rect(Screen.width / 1.55f, Screen.height / 7f, Screen.width / 6.45f, Screen.height / 10.32f), icon);
            label.fontSize = (Screen.width + Screen.height) / 45;
            labelf.fontSize = (Screen.width + Screen.height) / 45;
            GUI.Label(new Rect(Screen.width / 2.8f, Screen.height / 4.5f, Screen.width / 1.7f, Screen.height / 25f), placePos, labelf);
        }
        else
        {
            label.fontSize = (Screen.width + Screen.height) / 45;
            labelf.fontSize = (Screen.width + Screen.height) / 45;
            if (idioma == "es")
            {
                GUI.Label(new Rect(Screen.width / 2.8f, Screen.height / 10, Screen.width / 1.7f, Screen.height / 8f), "Cargando temperatura", labelf);
            }
            else
            {
                GUI.Label(new Rect(Screen.width / 2.8f, Screen.height / 10, Screen.width / 1.7f, Screen.height / 8f), "Loading temperature", labelf);
            }
        }

        if (idioma == "es")
        {
            labelf.fontSize = (Screen.width + Screen.height) / 60;
            string curDate = DateTime.Now.ToString("dddd dd, MMMM yyyy", new CultureInfo("es-ES"));
            curDate = char.ToUpper(curDate[0]) + curDate.Substring(1);
            curDate = curDate.Substring(0, curDate.IndexOf(',') + 1) + " " + char.ToUpper(curDate[curDate.IndexOf(',') + 2]) + curDate.Substring(curDate.IndexOf(',') + 3);
            GUI.Label(new Rect(Screen.width / 2.8f, Screen.height / 3.85f, Screen.width / 1.7f, Screen.height / 30f), curDate, labelf);
        }
        else
        {
            labelf.fontSize = (Screen.width + Screen.height) / 60;
            string curDate = DateTime.Now.ToString("dddd dd, MMMM yyyy");
            curDate = char.ToUpper(curDate[0]) + curDate.Substring(1);
            curDate = curDate.Substring(0, curDate.IndexOf(',') + 1) + " " + char.ToUpper(curDate[curDate.IndexOf(',') + 2]) + curDate.Substring(curDate.IndexOf(',') + 3);
            GUI.Label(new Rect(Screen.width / 2.8f, Screen.height / 3f, Screen.width / 1.7f, Screen.height / 30), curDate, labelf);
        }

        if (tempSearch.TS.dontM)
        {
            return;
        }

        // For example, at width 720 the toggle at pos.width/1.265 (about 569) lands at screen x 0
        // while the panel is collapsed.
        Rect pos = new Rect(xP, 0, Screen.width, Screen.height);
        GUI.BeginGroup(pos);
        GUI.DrawTexture(new Rect(0, 0, pos.width, pos.height), fondoBP);
        if (GUI.Button(new Rect(pos.width / 1.265f, 0, pos.width/5, pos.height/8), string.Empty, new GUIStyle()))
        {
            if (Mathf.Approximately(xP, -Screen.width / 1.265f))
            {
                orientationConfig.OC.isMoving = true;
                extendFore.EF.show = false;
                showAlertM.SAM.hide = true;
                StartCoroutine(SmoothMoveP(-Screen.width / 1.265f, 0, .5f));
            }
            else  if (Mathf.Approximately(xP, 0))
            {
                orientationConfig.OC.isMoving = true;
                StartCoroutine(wait());
                StartCoroutine(SmoothMoveP(0, -Screen.width / 1.265f, .5f));
            }

        }
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 15, pos.width / 1.35f, pos.height / 14), string.Empty, new GUIStyle()))
        {
            Application.LoadLevel("Test");
        }
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 4.5f, pos.width / 1.5f, pos.height / 10), string.Empty, new GUIStyle()))
        {
            Application.LoadLevel("mapa2");
        }
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 2.6f, pos.width / 1.37f, pos.height / 10), string.Empty, new GUIStyle()))
        {
            Application.LoadLevel("calculadora");
        }
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 1.8f, pos.width / 2.15f, pos.height / 14), string.Empty, new GUIStyle()))
        {
            Application.LoadLevel("selectGame");
        }
        if (GUI.Button(new Rect(pos.width / 30, pos.height / 1.4f, pos.width / 2.5f, pos.height / 14), string.Empty, new GUIStyle()))
        {
            tempSearch.TS.open();
        }

        if (GUI.Button(new Rect(pos.width / 30, pos.height / 1.14f, pos.width / 1.9f, pos.height / 14), string.Empty, new GUIStyle()))
        {
            tempSearch.TS.dontM = true;
            config.SetActive(true);
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// The texture on screen becomes the one to fade from. Calling again during a fade drops the
    /// older previous texture, so the fade restarts from the newest one.
    /// </summary>
    void NewBackground(Texture2D b)
    {
        previousBackground = textureBackground;
        textureBackground = b;
        crossfadeEnd = Time.time + crossfadeDuration;
    }

    void NewBackgroundP(Texture2D b)
    {
        previousBackgroundP = textureBackgroundP;
        textureBackgroundP = b;
        crossfadeEndP = Time.time + crossfadeDurationP;
    }

    /// <summary>
    /// Waits out the 0.5-second closing slide before restoring the other panels, and only once a
    /// reading has been handled.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(.5f);
        if (isReady)
        {
            extendFore.EF.show = true;
            showAlertM.SAM.hide = false;
        }
    }

    /// <summary>
    /// Fetches one reading for the id in w, using the grados preference as the unit parameter, then
    /// updates the text, the icon and both backgrounds. pro is an extra place label appended to
    /// placePos when it is not already part of it.
    /// </summary>
    public IEnumerator getT(string w, string pro)
    {
        print(pro);
        string post_url = "http://weather-feed.example/api/gettemp2.php?woeid=" + w+"&grados="+grados;
        WWW www = new WWW(post_url);
        yield return www;

        // On error the reading fields keep their previous values; only the flags change, so OnGUI
        // shows the retry view.
        if (www.error != null)
        {
            fail = true;
            showL = false;
            print("There was an error posting the high score: " + www.error);
        }
        else
        {
            fail = false;
            // For example, "25|Sunny|a|b|San Jose, Costa Rica|" splits into 6 parts. The loop runs
            // only for i = 0 (5 < 5 fails), taking temp "25", condition "Sunny" and placePos from
            // index 4. With several records, the last one wins.
            string[] all = www.text.Split("|"[0]);
            for (int i = 0; i < all.Length-1; i+=5)
            {
                temp = all[i];
                condition = all[i + 1];
                placePos = all[i + 4];
            }
            showL = false;
            // Only the first matching rule applies, in this order; Replace changes every
            // occurrence of the name.
            if (placePos.Contains("San Jose"))
                {
                    placePos = placePos.Replace("San Jose", cSJ);
                }
            else if (placePos.Contains("Limon"))
                {
                    placePos = placePos.Replace("Limon", cL);
                }
            else if (placePos == "Costa Rica, Costa Rica")
                {
                    placePos = "Costa Rica";
                }

                // For example, placePos "Costa Rica" with pro "Alajuela" becomes "Costa Rica,
                // Alajuela"; an empty pro adds nothing.
                if (pro != string.Empty && !placePos.Contains(pro))
                { 
                    placePos = placePos + ", " + pro;
                }

            // The integer overload excludes the maximum, so rnd is 0, 1 or 2 and picks among the
            // three background sets.
            int rnd = UnityEngine.Random.Range(0, 3);

            // Each condition group maps to one index in iconsT and the six background arrays. A
            // condition that matches no branch leaves the icon and backgrounds unchanged while the
            // text still updates.
            if (condition == "Sunny" || condition == "Fair")
                {
                    icon = iconsT[0];
                    if (rnd == 0)
                    {
                        fondo = fondosT[0];
                        NewBackground(fondosT[0]);
                        fondoP = fondosTP[0];
                        NewBackgroundP(fondosTP[0]);
                    }
                    else if (rnd == 1)
                    {
                        fondo = fondosT2[0];
                        NewBackground(fondosT2[0]);
                        fondoP = fondosT2P[0];
                        NewBackgroundP(fondosT2P[0]);
                    }
                    else
                    {
                        fondo = fondosT3[0];
                        NewBackground(fondosT3[0]);
                        fondoP = fondosT3P[0];
                        NewBackgroundP(fondosT3P[0]);
                    }
                        
                }
                else if (condition == "Mostly Cloudy" || condition == "Partly Cloudy")
                {
                    icon = iconsT[1];
                    if (rnd == 0)
                    {
                        fondo = fondosT[1];
                        NewBackground(fondosT[1]);
                        fondoP = fondosTP[1];
                        NewBackgroundP(fondosTP[1]);
                    }
                    else if (rnd == 1)
                    {
                        fondo = fondosT2[1];
                        NewBackground(fondosT2[1]);
                        fondoP = fondosT2P[1];
                        NewBackgroundP(fondosT2P[1]);
                    }
                    else
                    {
                        fondo = fondosT3[1];
                        NewBackground(fondosT3[1]);
                        fondoP = fondosT3P[1];
                        NewBackgroundP(fondosT3P[1]);
                    }
                }
                else if (condition == "Cloudy")
                {
                    icon = iconsT[2];
                    if (rnd == 0)
                    {
                        fondo = fondosT[2];
                        NewBackground(fondosT[2]);
                        fondoP = fondosTP[2];
                        NewBackgroundP(fondosTP[2]);
                    }
                    else if (rnd == 1)
                    {
                        fondo = fondosT2[2];
                        NewBackground(fondosT2[2]);
                        fondoP = fondosT2P[2];
                        NewBackgroundP(fondosT2P[2]);
                    }
                    else
                    {
                        fondo = fondosT3[2];
                        NewBackground(fondosT3[2]);
                        fondoP = fondosT3P[2];
                        NewBackgroundP(fondosT3P[2]);
                    }
                }
                else if (condition == "Rainy" || condition == "Rain" || condition == "Light Rain" || condition == "Drizzle")
                {
                    icon = iconsT[3];
                    if (rnd == 0)
                    {
                        fondo = fondosT[3];
                        NewBackground(fondosT[3]);
                        fondoP = fondosTP[3];
                        NewBackgroundP(fondosTP[3]);
                    }
                    else if (rnd == 1)
                    {
                        fondo = fondosT2[3];
                        NewBackground(fondosT2[3]);
                        fondoP = fondosT2P[3];
                        NewBackgroundP(fondosT2P[3]);
                    }
                    else
                    {
                        fondo = fondosT3[3];
                        NewBackground(fondosT3[3]);
                        fondoP = fondosT3P[3];
                        NewBackgroundP(fondosT3P[3]);
                    }
                }
                else if (condition == "Thunderstorm" || condition == "Thunder")
                {
                    icon = iconsT[4];
                    if (rnd == 0)
                    {
                        fondo = fondosT[4];
                        NewBackground(fondosT[4]);
                        fondoP = fondosTP[4];
                        NewBackgroundP(fondosTP[4]);
                    }
                    else if (rnd == 1)
                    {
                        fondo = fondosT2[4];
                        NewBackground(fondosT2[4]);
                        fondoP = fondosT2P[4];
                        NewBackgroundP(fondosT2P[4]);
                    }
                    else
                    {
                        fondo = fondosT3[4];
                        NewBackground(fondosT3[4]);
                        fondoP = fondosT3P[4];
                        NewBackgroundP(fondosT3P[4]);
                    }
                }

        }
        // Reached after both success and error.
        isReady = true;
    }

    /// <summary>
    /// Eases x from startpos to endpos over the given number of seconds, one step per frame.
    /// </summary>
    IEnumerator SmoothMove(float startpos, float endpos, float seconds)
    {
        
        float t = 0.0f;
        while (t <= 1.0f)
        {
            // t ends above 1 on the last frame, and SmoothStep clamps it to 1, so x lands exactly
            // on endpos and the Approximately checks in landscape match afterwards.
            t += Time.deltaTime / seconds;
            x = Mathf.Lerp(startpos, endpos, Mathf.SmoothStep(0.0f, 1.0f, t));
            yield return 0;
        }
    }

    /// <summary>
    /// Same easing as SmoothMove, applied to the portrait offset xP.
    /// </summary>
    IEnumerator SmoothMoveP(float startpos, float endpos, float seconds)
    {

        float t = 0.0f;
        while (t <= 1.0f)
        {
            t += Time.deltaTime / seconds;
            xP = Mathf.Lerp(startpos, endpos, Mathf.SmoothStep(0.0f, 1.0f, t));
            yield return 0;
        }
    }


}
