using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
[System.Serializable]
public class comentP{
	public int icon;
	public float lon;
	public float lat;
	public string comentario;
	public string hora;
}
/// <summary>
/// Weather reports on the map: loads the stored reports, keeps one child object with a
/// viewComentsP per report (named after its marker's label) and adds their 3D markers.
/// </summary>
public class getComentsPos : MonoBehaviour {
	public OnlineMaps OM;
	public OnlineMapsTextureControl OMTC;
	public GameObject[] icons3;
	public GUIStyle close;
	public List<comentP> all = new List<comentP>();
	private List<GameObject> views = new List<GameObject>();
	private string url = "http://reports.example/weather/getcomentp.php";

	IEnumerator Start () {
		WWW www = new WWW(url);
		yield return www; // Wait until the download is done
		load(www);
	}

	void load(WWW www){
		if (www.error != null) {
			print("There was an error posting the high score: " + www.error);
		} else {
			// Five fields a report: icon|lon|lat|comment|HH:mm|; the comment may be empty, so
			// empty pieces are kept.
			string[] f = www.text.Split(new char[]{'|'});
			for(int i = 0; i + 4 < f.Length; i += 5){
				comentP c = new comentP();
				c.icon = int.Parse(f[i]);
				c.lon = float.Parse(f[i+1], CultureInfo.InvariantCulture);
				c.lat = float.Parse(f[i+2], CultureInfo.InvariantCulture);
				c.comentario = f[i+3];
				c.hora = f[i+4];
				createComent(c, all.Count);
				all.Add(c);
			}
		}
	}

	void createComent(comentP c, int n){
		GameObject aux = new GameObject();
		aux.name = label(c, n);
		aux.transform.parent = transform;
		viewComentsP v = aux.AddComponent<viewComentsP>();
		v.comentario = c.comentario;
		v.hora = c.hora;
		v.tiempo = c.icon.ToString();
		v.close = close;
		views.Add(aux);
	}

	string label(comentP c, int n){
		return c.hora + " #" + (n + 1);
	}

	public void createAll(){
		for(int i = 0; i < all.Count; i++){
			OMTC.AddMarker3D(new Vector2(all[i].lon, all[i].lat), icons3[all[i].icon], "com", label(all[i], i));
			OM.DispatchEvent(OnlineMapsEvents.changedPosition);
		}
	}

	/// <summary>
	/// Forgets the reports and their objects, closing an open one first so the map is freed;
	/// the caller removes the markers.
	/// </summary>
	public void clear(){
		for(int i = 0; i < views.Count; i++){
			viewComentsP v = views[i].GetComponent<viewComentsP>();
			if (v.show) v.showC();
			Destroy(views[i]);
		}
		views.Clear();
		all.Clear();
	}

	public IEnumerator getcomentsUp(){
		WWW www = new WWW(url);
		yield return www; // Wait until the download is done
		load(www);
		createAll();
	}
}
