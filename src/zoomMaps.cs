using UnityEngine;

/// <summary>
/// Keeps the map's zoom and position from Start so the footer's tabs can put the map back there.
/// </summary>
public class zoomMaps : MonoBehaviour {
	public static zoomMaps ZM;
	private OnlineMaps api;
	private int zoom;
	private Vector2 position;

	void Awake(){
		ZM = this;
	}

	void Start () {
		api = GetComponent<OnlineMaps>();
		zoom = api.zoom;
		position = api.position;
	}

	public void ResetZoom(){
		api.zoom = zoom;
		api.position = position;
	}
}
