/*
 * Places a map marker for each entry in locs and waits for each region's forecast before city
 * loading begins. After a one-second wait, Start gives each location a child object with a
 * getForecast component, added to all, plus a 3D marker. When all has one entry per location, areR
 * waits for every forecast's ready1 and ready2, then sets isReady and starts CCR.StartLoad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// This attribute lets the inspector fill locs.
/// </summary>
[System.Serializable]
public class locations{
	public string place;
	public double lon;
	public double lat;
	public int id;
}	
public class regionsCR : MonoBehaviour {
	public OnlineMaps OM;
	public OnlineMapsTextureControl OMTC;
	public locations[] locs;
	public GameObject markerObject;
	public bool isReady;
	public List <getForecast> all;
	public citiesCR CCR;

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(1);
		for(int e =0;e<locs.Length;e++){
			createMarker(locs[e].place, locs[e].id);
			
			// Coordinates go double to float because AddMarker3D takes a Vector2.
			OMTC.AddMarker3D(new Vector2((float)locs[e].lon,(float)locs[e].lat),markerObject,"reg",locs[e].place);
		}
		
		
		OM.DispatchEvent(OnlineMapsEvents.changedPosition);
		// all must reach exactly locs.Length entries. If it holds any others, this loop waits
		// forever.
		while (all.Count != locs.Length){
			yield return 0;
		}
		StartCoroutine(areR());
	}
	
	IEnumerator areR(){

		for(int i = 0;i<all.Count;i++){
			// Regions are checked in order. One that never becomes ready keeps isReady false and
			// city loading from starting.
			while (all[i].ready1 == false || all[i].ready2 == false){
				yield return 0;}

		}
		isReady = true;
		StartCoroutine(CCR.StartLoad());
	}
	public void createAll(){
		for(int i =0;i<locs.Length;i++){
			Vector2 p1 = new Vector2((float)locs[i].lon,(float)locs[i].lat);
			OMTC.AddMarker3D(p1,markerObject,"reg",locs[i].place);
			OM.DispatchEvent(OnlineMapsEvents.changedPosition);
			
		}
	}
	void createMarker(string place, int id){
		GameObject marker;
		marker = new GameObject();
		marker.name = place;
		marker.transform.parent = this.transform;
		// Unity throws if the "reg" tag is not defined in the project.
		marker.tag = "reg";
		marker.AddComponent<getForecast>();
		marker.GetComponent<getForecast>().region = place;
		marker.GetComponent<getForecast>().id = id;
		all.Add(marker.GetComponent<getForecast>());

	}
}
