/*
 * Holds marine locations and their info. Start waits one second, then creates one child object per
 * locs entry, each with a getForecastM given the place name, textures, styles, id and matching
 * info entry. createAll adds a map marker per location. info is indexed in step with locs, so it
 * needs at least as many entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class infoM{
	public string condicion;
	public string viento;
	public string oleaje;
	public string temperatura;
}
public class marineCR : MonoBehaviour {
	public OnlineMaps OM;
	public locations[] locs;
	public infoM[] info;
	public Texture2D fondo;
	public GUIStyle button;
	public GUIStyle button2;
	public GUIStyle cerrar;
	public Texture2D markerTexture;
	public Font f;
	IEnumerator Start () {
		yield return new WaitForSeconds(1);
		for(int i = 0; i<locs.Length;i++){
			// info[i] must line up with locs[i]; the popup shows whatever entry sits at the same
			// index.
			createMarker(locs[i].place,fondo,button,button2,locs[i].id,info[i]);
		}
	}
	public void createAll(){
		for(int a = 0; a<locs.Length; a++){
			// Marker position is passed as (longitude, latitude).
			OM.AddMarker(new Vector2((float)locs[a].lon,(float)locs[a].lat),markerTexture,locs[a].place,"mar");
		}
	}
	void createMarker(string place, Texture2D fondo, GUIStyle button ,GUIStyle button2, int id, infoM all){
		GameObject marine = new GameObject();
		marine.name = place;
		marine.transform.parent = transform;
		// Same "mar" tag that createAll gives the markers.
		marine.tag = "mar";
		marine.AddComponent<getForecastM>();
		marine.GetComponent<getForecastM>().areaM= place;
		marine.GetComponent<getForecastM>().fondo= fondo;
		marine.GetComponent<getForecastM>().button= button;
		marine.GetComponent<getForecastM>().f = f;
		marine.GetComponent<getForecastM>().cerrar= cerrar;
		marine.GetComponent<getForecastM>().id = id;
		marine.GetComponent<getForecastM>().all = all;
	}
}
