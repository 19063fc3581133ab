/*
 * Shows a slide-up five-day forecast panel for the weather station nearest the device. Start reads
 * the location, picks the closest entry from the locsExtend table, waits for mainMenu.MM.isReady
 * and then runs getFore. getFore downloads a '|'-separated forecast and an update time, converts
 * and splits the texts, and finally sets show. OnGUI draws the panel only once show is true, at
 * height y2 or y2P depending on orientation, with one day per row scrolled by y. Update and the
 * SmoothMove coroutines change y, y2 and y2P over time, and change() keeps the page dots in step
 * with y.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;

public class extendFore : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the panel, for example to call setLand or setPort.
    /// If there are several instances, the last one to wake is kept.
    /// </summary>
    public static extendFore EF;
    /// <summary>
    /// getFore appends to these lists without clearing them. After it runs, amP and pmP hold five
    /// entries, one per day, and OnGUI's row loop counts them.
    /// </summary>
    public List<string> forecast, amP, pmP;
    public bool show;
    public Texture2D back,backI,backP,backIP;
    /// <summary>
    /// y is the scrolled day page, 0 to 4, and is fractional while a scroll animates. y2 and y2P
    /// are the panel's top edge in landscape and in portrait.
    /// </summary>
    public float y,y2,y2P;
    private Vector3 movement,last;
    private bool isMoving;
    /// <summary>
    /// Five page dots. change() sets pointF for the index equal to y and pointE for the rest.
    /// </summary>
    private Texture2D[] point;
    public Texture2D pointE,pointF;
    private int total;
    /// <summary>
    /// lastUpd stays empty, and so shows blank, until the time request succeeds.
    /// </summary>
    private string idioma, grados, lastUpd = string.Empty, url, url2;
    /// <summary>
    /// Inspector values are kept for Spanish. Start overwrites them with Max and Min for any other
    /// language.
    /// </summary>
    public string maT, miT;
    /// <summary>
    /// Station id sent with the request. It stays 1 unless the nearest-station pick replaces it.
    /// </summary>
    private int id = 1;
    public Font f;
    private locations[] locs;
    private Vector2[] lonLat;
    /// <summary>
    /// Squared distance to each station, in locs order. Start only appends to this list.
    /// </summary>
    public List<float> mag;
    public GUIStyle labelAct;

    void Awake()
    {
        EF = this;      
    }

    IEnumerator Start()
    {
        Input.location.Start();
        // Location is read once the service has started. With no fix it is still zero, and the
        // zero case below falls back to station id 1.
        while (Input.location.status == LocationServiceStatus.Initializing)
            yield return 0;
        float lon = Input.location.lastData.longitude;
        float lat = Input.location.lastData.latitude;

        url = "http://forecast.example/api/getWDSL.php?";
        url2 = "http://forecast.example/api/gettime.php?";
        idioma = PlayerPrefs.GetString("idioma");
        grados = PlayerPrefs.GetString("grados");
        // Any language other than es, including an unset preference, swaps in the English
        // backgrounds and labels.
        if (idioma != "es")
        {
                back = backI;
                backP = backIP;
                maT = "Max";
                miT = "Min";
        }
        // The panel starts on the first day and closed. Screen.height / 1.095 puts its top near
        // the bottom of the screen; e.g. 720 / 1.095 ≈ 657.5 leaves about 62 pixels of the
        // landscape panel visible.
        y = 0f;
        y2 = Screen.height / 1.095f;
        y2P = Screen.height / 1.085f;
        point = new Texture2D[5];
        // Lights dot 0 to match y = 0. OnGUI returns before reading point while show is false, so
        // the array is filled before it is ever drawn.
        change();
        // The station table comes from a locsExtend on the same GameObject. Without one,
        // GetComponent returns null and reading locs throws.
        locs = GetComponent<locsExtend>().locs;
        lonLat = new Vector2[locs.Length];
        if (lat == 0 && lon == 0)
        {
            id = 1;
        }
        else
            {
                    for (int i = 0; i < locs.Length; i++)
                    {
                        // Offset in degrees from the device to the station. Its squared length
                        // ranks stations the same way as the true distance without a square root;
                        // e.g. offsets 1 and 2 give 1 + 4 = 5.
                        lonLat[i] = new Vector2((float)locs[i].lon - lon, (float)locs[i].lat - lat);
                        mag.Add(lonLat[i].sqrMagnitude);
                    }
                // The pick compares each station's squared distance with zero (actPos), so the
                // nearest station wins: no other value is closer to actPos. On a tie the later
                // index wins.
                float actPos = 0f;
                bool isM = false;
                    for (int i = 0; i < mag.Count; i++)
                    {
                        isM = false;
                        for (int j = 0; j < mag.Count; j++)
                        {
                            if (Mathf.Abs(actPos - mag[i]) > Mathf.Abs(actPos - mag[j]))
                            {
                                isM = true;
                            }
                        }
                        if (!isM)
                        {
                            id = locs[i].id;
                        }
                    }
            }
        // Holds the request, checking once per frame, until the main menu reports ready.
        while (!mainMenu.MM.isReady)
        {
            yield return 0;
        }
        StartCoroutine(getFore());
        
    }

    /// <summary>
    /// setLand and setPort put the panel back in its closed position, recomputed from the current
    /// Screen.height.
    /// </summary>
    public void setLand()
    {
        y2 = Screen.height / 1.095f;
    }
    public void setPort()
    {
        y2P = Screen.height / 1.085f;
    }
    void Update()
    {
        // Read once per frame, so each GetKeyDown is seen exactly once.
        float dir = Input.GetAxis("Mouse Y");
        // A new press only records the start point; scrolling needs a later frame with the button
        // still held.
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            last = Input.mousePosition;
        }
        else
            if (dir > 0 && Input.GetKey(KeyCode.Mouse0))
            {
                movement = Input.mousePosition - last;

                if (!isMoving && movement.magnitude >= 30)
                {
                    // 29 tokens is exactly what the five-day layout reads (highest index 4 * 4 +
                    // 12 = 28). Only then may a drag reach page 4; otherwise it stops at page 3.
                    if (total == 29)
                    {
                        if (y < 4)
                        {
                            isMoving = true;
                            // isMoving blocks new scrolls until SmoothMove clears it, so each
                            // gesture moves at most one page.
                            StartCoroutine(SmoothMove(y, y + 1, 1));
                        }
                    }
                    else
                    {
                        if (y < 3)
                        {
                            isMoving = true;
                            StartCoroutine(SmoothMove(y, y + 1, 1));
                        }
                    }
                }
                last = Input.mousePosition;
            }
            else
                if (dir < 0 && Input.GetKey(KeyCode.Mouse0))
                {
                    movement = Input.mousePosition - last;
                    // A downward drag must also move at least 30 pixels.
                    if (!isMoving && movement.magnitude >= 30)
                    {
                        if (y > 0)
                        {
                            isMoving = true;
                            StartCoroutine(SmoothMove(y, y - 1, 1));
                        }
                    }
                    last = Input.mousePosition;
                }

        // Holding an arrow key pages repeatedly, one page per finished animation, because isMoving
        // blocks a restart until the previous move ends.
        if (Input.GetKey(KeyCode.UpArrow) && !isMoving)
        {
            if (y < 4)
            {
                isMoving = true;
                StartCoroutine(SmoothMove(y, y + 1, 1));
            }
        }
        else
            if (Input.GetKey(KeyCode.DownArrow) && !isMoving)
            {
                if (y > 0)
                {
                    isMoving = true;
                    StartCoroutine(SmoothMove(y, y - 1, 1));
                }
            }
    }

    /// <summary>
    /// Shows the alert again after 0.5 s, the same time the panel takes to slide closed.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.5f);
        showAlertM.SAM.hide = false;
    }
 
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
    private void landscape()
    {
        // Nothing is drawn until getFore has filled the lists and set show.
        if (!show)
            return;
        GUI.skin.font = f;
        // GUI.skin is shared by all IMGUI code, so these font, colour and alignment settings also
        // affect OnGUI drawing done later by other scripts. Sizes scale with width plus height,
        // e.g. (1280 + 720) / 43 = 46 in integer division.
        GUI.skin.label.fontSize = (Screen.width + Screen.height) / 43;
        GUI.skin.label.normal.textColor = Color.white;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            Rect groupForecast = new Rect(0, y2, Screen.width, Screen.height / 4.06f);
        GUI.BeginGroup(groupForecast);
        GUI.DrawTexture(new Rect(0, 0, groupForecast.width, groupForecast.height), back);
            // The invisible tab at the top centre toggles the panel. y2 is compared with
            // Mathf.Approximately because it is a float reached by interpolation. While the panel
            // slides, y2 matches neither position, so taps are ignored.
            if (GUI.Button(new Rect(groupForecast.width / 2 - groupForecast.width / 5, 0, groupForecast.width / 2.5f, groupForecast.height / 3), string.Empty, new GUIStyle()))
            {
                if (Mathf.Approximately(y2, Screen.height / 1.095f))
                {
                    orientationConfig.OC.isMoving = true;
                    showAlertM.SAM.hide = true;
                    // Opening slides the top to Screen.height - Screen.height / 4.06, which shows
                    // the whole panel, and hides the alert while the panel is open.
                    StartCoroutine(SmoothMove2(y2, Screen.height - Screen.height / 4.06f, 0.5f));
                }
                else if (Mathf.Approximately(y2, Screen.height - Screen.height / 4.06f))
                {
                    orientationConfig.OC.isMoving = true;
                    StartCoroutine(SmoothMove2(y2, Screen.height / 1.095f, 0.5f));
                    StartCoroutine(wait());

                }
            }
            labelAct.fontSize = (Screen.width + Screen.height) / 100;
            GUI.Label(new Rect(groupForecast.width / 2 - groupForecast.width / 5, groupForecast.height / 4, groupForecast.width / 2.5f, groupForecast.height / 10), lastUpd, labelAct);
            // The inner group clips the day rows. Each row is ult.height tall and shifted up by
            // ult.height * y, so only the current page's day shows; e.g. at y = 2, row 2 sits at 0
            // and row 1 at -ult.height.
            Rect ult = new Rect(groupForecast.width / 26.5f, groupForecast.height / 2.42f, groupForecast.width / 1.052f, groupForecast.height / 1.93f);        
            GUI.BeginGroup(ult);
        for (int i = 0; i < amP.Count; i++)
        {
            // forecast[2] to forecast[6] hold the day labels. The first three characters are drawn
            // as the day name and the last two as the date, so 'Lunes 12' gives 'Lun' and '12'. A
            // token shorter than three characters throws.
            string dia = forecast[i + 2].Substring(0, 3);
            int length = forecast[i + 2].Length;
            string num = forecast[i + 2].Remove(0, length - 2);
            GUI.skin.label.fontSize = (Screen.width + Screen.height) / 40;
            GUI.Label(new Rect(0, 0 + ult.height * i - ult.height * y, ult.width / 16, ult.height / 1.8f), num);
            GUI.skin.label.fontSize = (Screen.width + Screen.height) / 57;
            GUI.Label(new Rect(0, ult.height - ult.height / 2.4f + ult.height * i - ult.height * y, ult.width / 16, ult.height / 2.4f), dia);
            // Alignment returns to MiddleCenter at the end of each row, so the next row's date
            // label is centred again.
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.skin.label.fontSize = (Screen.width + Screen.height) / 85;
            GUI.Label(new Rect(ult.width / 4.7f, 0 + ult.height * i - ult.height * y, ult.width / 1.595f, ult.height / 2.15f), amP[i]);
            GUI.Label(new Rect(ult.width / 4.7f, ult.height - ult.height / 2.15f + ult.height * i - ult.height * y, ult.width / 1.595f, ult.height / 2.15f), pmP[i]);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
            // Each day uses four tokens from index 10: the description at 10 + 4i, the maximum at
            // 11 + 4i and the minimum at 12 + 4i. For the last day, i = 4, these are 26, 27 and
            // 28.
            GUI.Label(new Rect(ult.width / 1.16f, 0 + ult.height * i - ult.height * y, ult.width / 10.5f, ult.height / 2.15f), maT + ": " + forecast[i * 4 + 11]);
            GUI.Label(new Rect(ult.width / 1.16f, ult.height - ult.height / 2.15f + ult.height * i - ult.height * y, ult.width / 10.5f, ult.height / 2.15f), miT + ": " + forecast[i * 4 + 12]);
        }
        // Page dots sit at fixed positions, outside the scrolled rows.
        for (int i = 0; i < 5; i++)
        {
            GUI.DrawTexture(new Rect(ult.width - ult.width / 55, 0 + Screen.height / 38f * i, Screen.width / 75.29f, Screen.height / 47.05f), point[i]);
        }
            GUI.EndGroup();
            GUI.EndGroup();
    }

    /// <summary>
    /// Same panel for portrait, using y2P and its own heights: Screen.height / 1.085 when closed
    /// and Screen.height - Screen.height / 3.83 when open.
    /// </summary>
    private void portrait()
    {
        if (!show)
            return;
        GUI.skin.font = f;
        GUI.skin.label.fontSize = (Screen.width + Screen.height) / 43;
        GUI.skin.label.normal.textColor = Color.white;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        Rect groupForecast = new Rect(0, y2P, Screen.width, Screen.height / 3.83f);
        GUI.BeginGroup(groupForecast);
        GUI.DrawTexture(new Rect(0,0,groupForecast.width,groupForecast.height),backP);
        if (GUI.Button(new Rect(groupForecast.width / 2 - groupForecast.width / 5, 0, groupForecast.width / 2.5f, groupForecast.height / 3.4f), string.Empty, new GUIStyle()))
        {
            if (Mathf.Approximately(y2P, Screen.height / 1.085f))
            {
                orientationConfig.OC.isMoving = true;
                showAlertM.SAM.hide = true;
                StartCoroutine(SmoothMove2P(y2P, Screen.height - Screen.height / 3.83f, 0.5f));
            }
            else if (Mathf.Approximately(y2P, Screen.height - Screen.height / 3.83f))
            {
                orientationConfig.OC.isMoving = true;
                StartCoroutine(SmoothMove2P(y2P, Screen.height / 1.085f, 0.5f));
                StartCoroutine(wait());

            }
        }
        Rect ult = new Rect(groupForecast.width / 50, groupForecast.height / 3.3f, groupForecast.width / 1.04f, groupForecast.height / 1.65f);
        GUI.BeginGroup(ult);
        for (int i = 0; i < amP.Count; i++)
        {
            string dia = forecast[i + 2].Substring(0, 3);
            int length = forecast[i + 2].Length;
            string num = forecast[i + 2].Remove(0, length - 2);
            GUI.skin.label.fontSize = (Screen.width + Screen.height) / 40;
            GUI.Label(new Rect(ult.width / 100, 0 + ult.height * i - ult.height * y, ult.width / 8, ult.height / 3.6f), num);
            GUI.skin.label.fontSize = (Screen.width + Screen.height) / 57;
            GUI.Label(new Rect(ult.width / 100, ult.height - ult.height / 1.4f + ult.height * i - ult.height * y, ult.width / 8, ult.height / 4.8f), dia);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.skin.label.fontSize = (Screen.width + Screen.height) / 85;
            // Morning text is black and afternoon text white. The colour goes back to white before
            // the max and min labels and the next row.
            GUI.skin.label.normal.textColor = Color.black;
            GUI.Label(new Rect(ult.width / 5.2f, ult.height - ult.height / 1.34f + ult.height * i - ult.height * y, ult.width / 2.7f, ult.height / 1.4f), amP[i]);
            GUI.skin.label.normal.textColor = Color.white;
            GUI.Label(new Rect(ult.width/1.73f, ult.height - ult.height / 1.34f + ult.height * i - ult.height * y, ult.width / 2.7f, ult.height / 1.4f), pmP[i]);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.skin.label.fontSize = (Screen.width + Screen.height) / 70;
            GUI.Label(new Rect(0f, ult.height - ult.height / 2.15f + ult.height * i - ult.height * y, ult.width /7, ult.height/5), maT + ": " + forecast[i * 4 + 11]);
            GUI.Label(new Rect(0f, ult.height - ult.height/4f + ult.height * i - ult.height * y, ult.width/7, ult.height/5), miT + ": " + forecast[i * 4 + 12]);
        }
        for (int i = 0; i < 5; i++)
        {
            GUI.DrawTexture(new Rect(ult.width - Screen.width / 29.62f, ult.height / 9 + Screen.height / 38f * i, Screen.width / 29.62f, Screen.height / 47.05f), point[i]);
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }
    IEnumerator getFore()
    {
        // The query carries the language preference and the station id chosen in Start.
        WWW www = new WWW(url + "lan=" + idioma+"&id="+id);
        yield return www; // Wait until the download is done
        // On failure only a message is printed. show stays false, so the panel never appears.
        if (www.error != null)
        {
            print("There was an error posting the high score: " + www.error);
        }
        else
        {
            // Empty tokens are skipped, so the fixed indexes below count only non-empty fields.
            string[] all = www.text.Split('|');
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i] != string.Empty)
                    forecast.Add(all[i].Trim());
            }
            if (grados == "f")
            {
                for (int i = 0; i < 5; i++)
                {
                    // Rounded to the nearest degree, e.g. 21 °C -> 37.8 + 32 = 70 °F, and -3 ->
                    // -5.4 + 32 = 27. int.Parse throws on text that is not a number.
                    forecast[i * 4 + 11] = (Mathf.RoundToInt(int.Parse(forecast[i * 4 + 11]) * 9 / 5f) + 32).ToString();
                    forecast[i * 4 + 12] = (Mathf.RoundToInt(int.Parse(forecast[i * 4 + 12]) * 9 / 5f) + 32).ToString();
                }
            }
            for (int i = 0; i < 5; i++)
            {
                // Splits each day's description into morning and afternoon at the first ';', else
                // the first ',', else the first '.'. If none of these is present, both halves get
                // the whole text. E.g. 'am: soleado; pm: nublado' gives 'am: soleado' and 'pm:
                // nublado'.
                if (forecast[i * 4 + 10].Contains(";"))
                {
                    amP.Add(forecast[i * 4 + 10].Substring(0, forecast[i * 4 + 10].IndexOf(';')).Trim());
                    pmP.Add(forecast[i * 4 + 10].Substring(forecast[i * 4 + 10].IndexOf(';') + 1).Trim());
                }
                else
                    if (forecast[i * 4 + 10].Contains(","))
                    {
                        amP.Add(forecast[i * 4 + 10].Substring(0, forecast[i * 4 + 10].IndexOf(',')).Trim());
                        pmP.Add(forecast[i * 4 + 10].Substring(forecast[i * 4 + 10].IndexOf(',') + 1).Trim());
                    }
                    else
                        if (forecast[i * 4 + 10].Contains("."))
                        {
                            amP.Add(forecast[i * 4 + 10].Substring(0, forecast[i * 4 + 10].IndexOf('.')).Trim());
                            pmP.Add(forecast[i * 4 + 10].Substring(forecast[i * 4 + 10].IndexOf('.') + 1).Trim());
                        }
                        else
                        {
                            amP.Add(forecast[i * 4 + 10].Trim());
                            pmP.Add(forecast[i * 4 + 10].Trim());
                        }

            }
            for (int i = 0; i < amP.Count; i++)
            {
                // Drops an am: or pm: tag and everything before it, so the example above ends as
                // 'soleado' and 'nublado'.
                if (amP[i].Contains("am:"))
                {
                    amP[i] = amP[i].Substring(amP[i].IndexOf("am:") + 3).Trim();
                }
                if (pmP[i].Contains("pm:"))
                {
                    pmP[i] = pmP[i].Substring(pmP[i].IndexOf("pm:") + 3).Trim();
                }
            }
            for (int i = 0; i < amP.Count; i++)
            {
                // Capitalises the first letter; an empty half, as "Soleado." leaves, is kept empty.
                if (amP[i] != string.Empty)
                    amP[i] = Char.ToUpper(amP[i][0]) + amP[i].Substring(1);
                if (pmP[i] != string.Empty)
                    pmP[i] = Char.ToUpper(pmP[i][0]) + pmP[i].Substring(1);
            }
            // The update-time request runs only after a successful forecast. If it fails, lastUpd
            // stays empty but the panel is still shown.
            www = new WWW(url2 + "lan=" + idioma);
            yield return www;
            if (www.error != null)
            {
                print("There was an error posting the high score: " + www.error);
            }
            else
                lastUpd = www.text;
            // total records how many tokens arrived, and Update compares it with 29.
            total = forecast.Count;
            show = true;
        }
    }
    /// <summary>
    /// Eases y from startpos to endpos. t grows by deltaTime / seconds each frame, and the loop
    /// ends on the first frame with t above 1. Mathf.SmoothStep clamps at that point, so y lands
    /// exactly on endpos, and change() relies on that exact value.
    /// </summary>
    IEnumerator SmoothMove(float startpos, float endpos, float seconds)
    {
        float t = 0f;
        while (t <= 1f)
        {
            t += Time.deltaTime / seconds;
            y = Mathf.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
            yield return 0;
        }
        isMoving = false;
        change();

    }
    /// <summary>
    /// Same easing for the landscape panel height. It also clears isMoving and calls change().
    /// </summary>
    IEnumerator SmoothMove2(float startpos, float endpos, float seconds)
    {
        float t = 0f;
        while (t <= 1f)
        {
            t += Time.deltaTime / seconds;
            y2 = Mathf.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
            yield return 0;
        }
        isMoving = false;
        change();

    }
    /// <summary>
    /// Portrait counterpart of SmoothMove2, moving y2P.
    /// </summary>
    IEnumerator SmoothMove2P(float startpos, float endpos, float seconds)
    {
        float t = 0f;
        while (t <= 1f)
        {
            t += Time.deltaTime / seconds;
            y2P = Mathf.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
            yield return 0;
        }
        isMoving = false;
        change();

    }
    void change()
    {
        for (int i = 0; i < 5; i++)
        {
            // Exact float comparison: a dot lights only when y is a whole page, which SmoothMove
            // ensures when it finishes.
            if (i == y)
                point[i] = pointF;
            else
                point[i] = pointE;
        }
    }
}
