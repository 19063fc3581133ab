/*
 * Fetches and caches two chart images for one place id and hands them to footer2. showIn reuses
 * the cached pair when both exist. Otherwise getGraf downloads the first chart and, on success,
 * chains getGraf2 for the second, which passes both to footer2.F2.setGraf. Both requests carry the
 * id and the stored language.
 */
using System.Collections;

using UnityEngine;

public class showInfo : MonoBehaviour {
	public string place;
	public string id;
	private OnlineMapsControlBase OMCB;
	private string url = "http://alerts.example/weather/graftemp.php?";
	private string url2 = "http://alerts.example/weather/grafprec.php?";
	private Texture2D grafico2;
	private Texture2D grafico3;
	private string idioma;
	
	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		OMCB = FindObjectOfType(typeof (OnlineMapsControlBase)) as OnlineMapsControlBase;
	}
	
	public void showIn(){
		// Unity's bool test on a texture is false for null or destroyed objects, so if either
		// image is missing, both are downloaded again.
		if (!grafico2 || !grafico3){
			StartCoroutine(getGraf());
		}
		else{
			footer2.F2.isLoading = true;
			footer2.F2.setGraf(grafico2, grafico3);
		}
	}
	
	IEnumerator getGraf() {
		footer2.F2.isLoading = true;
		string post_url = url + "id=" + id + "&lan=" + idioma;
		WWW www = new WWW(post_url);
		yield return www; // Wait until the download is done
		// On error it only logs; getGraf2 does not start and nothing is passed to footer2.
		if (www.error != null)
		{
			print (www.error);
		}
		else
		{
			grafico2 = www.texture;
			StartCoroutine(getGraf2());
		}
	}
	
	IEnumerator getGraf2() {
		string post_url = url2 + "id=" + id + "&lan=" + idioma;
		WWW www = new WWW(post_url);
		yield return www; // Wait until the download is done
		if (www.error != null)
		{
			print (www.error);
		}
		else
		{
			grafico3 = www.texture;
			footer2.F2.setGraf(grafico2, grafico3);
		}
	}
	
}
