/*
 * Fetches one region's forecast and today's conditions as pipe-separated text, with region, id and
 * the saved language in the query. getFore fills forecast and splits each day's text into amP and
 * pmP, sets ready1, and only then starts getFore2. getFore2 fills actual and the today fields,
 * then sets ready2. When grados is "f", temperatures are turned to Fahrenheit while they are
 * parsed. The footer gets the data only once both flags are set, whether through Start or showF.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Holds one region's forecast, fetched as two chained requests like getForecastC; the object
/// with id 1 feeds the footer once both are done, the others on a marker click (showF).
/// </summary>
public class getForecast : MonoBehaviour {
	public string region;
	public string dia;
	public string tarde;
	public string noche;
	public string min;
	public string max;
	public string uv;
	public int id;
	private string url="http://weather-feed.example/imn/getforec.php?";
	private string url2="http://weather-feed.example/imn/getactci.php?";
	public List<string> forecast= new List<string>();
	public List<string> actual= new List<string>();
	public List<string> amP= new List<string>();
	public List<string> pmP= new List<string>();
	private string idioma;
	private string grados;
	public bool ready1;
	public bool ready2;
	IEnumerator Start(){
		idioma = PlayerPrefs.GetString("idioma");
		grados = PlayerPrefs.GetString ("grados");
		StartCoroutine(getFore());
		if(id == 1){
			// Checks once a frame. ready2 is always the last flag set, because getFore2 starts
			// only after getFore ends, even when that request failed.
			while(!ready1 || !ready2){
				yield return 0;
			}
			footer.F.setFore(dia,tarde,noche,forecast,amP,pmP,region,uv,max,min);
		}
	}
	public void showF(){
		if (ready1 && ready2) {
			footer.F.x =0;
			footer.F.i = 0;
			footer.F.change();
			footer.F.setFore (dia, tarde, noche, forecast, amP, pmP, region,uv,max,min);
		}
	}
	IEnumerator getFore(){
		string post_url = url+"ciudad="+WWW.EscapeURL(region)+"&id="+id+"&lan="+idioma;
		WWW www = new WWW(post_url);
		yield return www; // Wait until the download is done
		if (www.error != null) {
			print("There was an error posting the high score: " + www.error);
			// The empty placeholders, 29 fields and five days, keep every index read below and by
			// the footer in range after a failed download.
			for(int i = 0; i< 29; i++){
				forecast.Add(string.Empty);
			}
			for(int i = 0; i< 5; i++){
				amP.Add(string.Empty);
				pmP.Add(string.Empty);
			}
		}else{
			string[] all= www.text.Split(new char[]{'|'});
			for(int i = 0;i<all.Length;i++){
				// Empty pieces, such as the one after a trailing '|', are dropped, so positions
				// count only the non-empty fields.
				if(all[i] != string.Empty){
					forecast.Add(all[i].Trim());
				}
			}
			if(grados == "f"){
				// Each day i takes four fields starting at 10 + 4i: its text, then the two
				// temperatures converted here. For example, 25 becomes round(25 * 9 / 5 = 45) + 32
				// = 77.
				for(int i = 0;i<5;i++){
					forecast[i*4 +11] = (Mathf.RoundToInt(int.Parse(forecast[i*4 +11])*9/5f) +32).ToString();
					forecast[i*4 +12] = (Mathf.RoundToInt(int.Parse(forecast[i*4 +12])*9/5f) +32).ToString();
				}
			}
			for(int i = 0; i<5;i++){
				// ';' is tried before ',' and '.', so "am: sunny; pm: rain, wind" splits at ';'
				// into "am: sunny" and "pm: rain, wind". With no separator, both halves get the
				// whole text.
				if(forecast[i*4+10].Contains(";")){
					amP.Add(forecast[i*4+10].Substring(0,forecast[i*4+10].IndexOf(';')).Trim());
					pmP.Add(forecast[i*4+10].Substring(forecast[i*4+10].IndexOf(';')+1).Trim());
				}else if(forecast[i*4+10].Contains(",")){
					amP.Add(forecast[i*4+10].Substring(0,forecast[i*4+10].IndexOf(',')).Trim());
					pmP.Add(forecast[i*4+10].Substring(forecast[i*4+10].IndexOf(',')+1).Trim());
				}else if(forecast[i*4+10].Contains(".")){
					amP.Add(forecast[i*4+10].Substring(0,forecast[i*4+10].IndexOf('.')).Trim());
					pmP.Add(forecast[i*4+10].Substring(forecast[i*4+10].IndexOf('.')+1).Trim());
				}else{
					amP.Add(forecast[i*4+10].Trim());
					pmP.Add(forecast[i*4+10].Trim());
				}
			}
			// Strips the "am:" and "pm:" prefixes. The next loop then capitalises the first
			// letter, so "sunny" becomes "Sunny".
			for(int i = 0; i < amP.Count; i ++){
				if(amP[i].Contains("am:")){
					amP[i] = amP[i].Substring(amP[i].IndexOf("am:")+3).Trim();
				}
				if(pmP[i].Contains("pm:")){
					pmP[i] = pmP[i].Substring(pmP[i].IndexOf("pm:")+3).Trim();
				}
			}
			for(int i = 0; i < amP.Count; i ++){
				if(amP[i] != string.Empty){
				amP[i] = char.ToUpper(amP[i][0]) + amP[i].Substring(1);}
				if(pmP[i] != string.Empty){
				pmP[i] = char.ToUpper(pmP[i][0]) + pmP[i].Substring(1);}
			}
		}
		ready1=true;
		StartCoroutine (getFore2 ());
	}
	IEnumerator getFore2(){
		string post_url = url2+"ciudad="+WWW.EscapeURL(region)+"&id="+id+"&lan="+idioma;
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
			// Fields 5 to 7 are the morning, afternoon and night texts, fields 2 and 3 the max and
			// min, and the last field the UV.
			dia = actual [5];
			tarde = actual [6];
			noche = actual [7];
			max = actual[2];
			min = actual[3];
			uv = actual[actual.Count-1];
			if(grados == "f"){
				max = (Mathf.RoundToInt(int.Parse(max)*9/5f) +32).ToString();
				min = (Mathf.RoundToInt(int.Parse(min)*9/5f) +32).ToString();
			}
		}
		ready2 = true;
	}
}
