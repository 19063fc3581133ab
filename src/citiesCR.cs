using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Cities CR.
/// <para>
/// Función que maneja las ciudades y también el inicio de la DB.
/// </para>
/// </summary>
public class citiesCR : MonoBehaviour 
{
	/// <summary>
	/// Online map plugin
	/// </summary>
	public OnlineMaps OM;
	/// <summary>
	/// ONline map texturer control plugin.
	/// <para>
	/// Para manejar los markers
	/// </para>
	/// </summary>
	public OnlineMapsTextureControl OMTC;
	/// <summary>
	/// Lit de ciudades con lat, ln
	/// </summary>
	public locations[] locs;
	/// <summary>
	/// Marker
	/// </summary>
	public GameObject markerObject;
	/// <summary>
	/// The is ready.
	/// 
	/// <para>
	/// 	Determina si ya se cargaron los valores que falta
	/// </para>
	/// </summary>
	public bool isReady;
	/// <summary>
	/// All.
	/// <para>
	/// Contiene el valor para cada ciudad
	/// </para>
	/// </summary>
	public List<getForecastC> all;
	/// <summary>
	/// Método de inicio de carga
	/// <para>
	/// Crée un élément pour chaque ville, attend qu'ils soient tous ajoutés à la liste, puis lance areR.
	/// </para>
	/// </summary>
	/// <returns>0</returns>
	public IEnumerator StartLoad()
	{
		for (int i = 0; i < locs.Length; i++)
		{
			createMarker(locs[i].place,locs[i].id);
		}
		// all must start empty. createMarker adds one loader per city at once, so leftover entries
		// would keep the count from ever matching, and areR would never start.
		while (all.Count != locs.Length)
		{
			yield return 0;
		}
		StartCoroutine(areR());
	}
	/// <summary>
	/// Attend les données de chaque ville.
	/// <para>
	/// Cette méthode attend que chaque ville ait chargé ses données courantes et ses données de prévision, puis met isReady à vrai.
	/// </para>
	/// </summary>
	/// <returns>0</returns>
	IEnumerator areR()
	{
		for (int i = 0; i < all.Count; i++) 
		{
			// Waits on the cities in order, one frame at a time. isReady is set only after every
			// loader has both ready1 and ready2. With no cities, it is set at once.
			while(!all[i].ready1 || !all[i].ready2)
			{
				yield return 0;
			}
		}
		isReady = true;
	}
	/// <summary>
	/// Cree les marqueurs.
	/// <para>
	/// Cette méthod crée les marqueurs visibles sur le map
	/// </para>
	/// </summary>
	public void createAll()
	{
		for (int i= 0; i < locs.Length; i++)
		{
			// Online Maps takes longitude as x and latitude as y.
			OMTC.AddMarker3D(new Vector2((float)locs[i].lon,(float)locs[i].lat),markerObject,"city",locs[i].place);
			OM.DispatchEvent(OnlineMapsEvents.changedPosition);
		}
	}
	/// <summary>
	/// Crees the marker.
	/// <para>
	/// Cette méthode est complémentaire à StartLoad. Elle crée un élément avec nom, id et tag, puis l'ajoute à la liste all.
	/// </para>
	/// </summary>
	/// <param name="place">Place</param>
	/// <param name="id">Identifier</param>
	void createMarker(string place,int id)
	{
		GameObject aux = new GameObject();
		aux.name = place;
		aux.transform.parent = gameObject.transform;
		// The city tag must be defined in the project, or Unity throws when it is assigned.
		aux.tag = "city";
		// AddComponent returns the same component that the next two lines fetch.
		aux.AddComponent<getForecastC>().ciudad = place;
		aux.GetComponent<getForecastC> ().id = id;
		all.Add (aux.GetComponent<getForecastC> ());
	}
}
