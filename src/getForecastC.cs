/*
 * Loads a city forecast through two chained requests. getFore fills forecast and derives morning
 * and afternoon text per day into amP and pmP, sets ready1 and starts getFore2. getFore2 reads
 * current values into dia, tarde, noche, max, min and uv, then sets ready2. Temperatures convert
 * to Fahrenheit when the stored "grados" setting is "f". Values reach footer.F.setForeC only after
 * both flags are set: automatically in Start for id 1, otherwise through showF.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class getForecastC : MonoBehaviour {
	public string ciudad;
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
			// Polls every frame until both downloads finish, error or not.
			while(!ready1 || !ready2){
				yield return 0;
			}
			footer.F.setForeC(dia,tarde,noche,forecast,amP,pmP,ciudad,uv,max,min);
		}
	}
	public void showF(){
		if (ready1 && ready2) {
			footer.F.x =0;
			footer.F.i = 0;
			footer.F.change();
			footer.F.setForeC (dia, tarde, noche, forecast, amP, pmP, ciudad,uv,max,min);
		}
	}
	IEnumerator getFore(){
		string post_url = url+"ciudad="+WWW.EscapeURL(ciudad)+"&id="+id+"&lan="+idioma;
		WWW www = new WWW(post_url);
		yield return www; // Wait until the download is done
		if (www.error != null) {
			print("There was an error posting the high score: " + www.error);
			// On failure forecast gets 29 empty entries and amP and pmP five each; ready1 is still
			// set and getFore2 still runs.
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
				// Empty fields are dropped, so an empty field in the feed shifts every later
				// position.
				if(all[i] != string.Empty){
					forecast.Add(all[i].Trim());
				}
			}
			// Five days of four fields each, with min and max at offsets 11 and 12. Fahrenheit is
			// rounded: 21 C gives 37.8+32 = 70.
			if(grados == "f"){
				for(int i = 0;i<5;i++){
					forecast[i*4 +11] = (Mathf.RoundToInt(int.Parse(forecast[i*4 +11])*9/5f) +32).ToString();
					forecast[i*4 +12] = (Mathf.RoundToInt(int.Parse(forecast[i*4 +12])*9/5f) +32).ToString();
				}
			}
			// Field 10 of each day, at offsets 10, 14, 18, 22 and 26, holds both halves. The split
			// uses the first ';', else ',', else '.'; with none, both halves get the whole text.
			// Example: "am: rain; pm: sun" gives "am: rain" and "pm: sun".
			for(int i = 0; i<5;i++){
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
			for(int i = 0; i < amP.Count; i ++){
				// Strips everything up to and including the prefix, so "am: rain" becomes "rain".
				if(amP[i].Contains("am:")){
					amP[i] = amP[i].Substring(amP[i].IndexOf("am:")+3).Trim();
				}
				if(pmP[i].Contains("pm:")){
					pmP[i] = pmP[i].Substring(pmP[i].IndexOf("pm:")+3).Trim();
				}
			}
			for(int i = 0; i < amP.Count; i ++){
				// The empty check keeps [0] from being read on an empty string.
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
		string post_url = url2+"ciudad="+WWW.EscapeURL(ciudad)+"&id="+id+"&lan="+idioma;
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
			// Needs at least eight non-empty fields; uv is always the last one.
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
		// Set on error too, leaving dia, tarde, noche, max, min and uv at their earlier values.
		ready2 = true;
	}
}
