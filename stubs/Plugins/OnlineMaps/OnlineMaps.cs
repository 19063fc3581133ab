// Stand-in for the OnlineMaps map plug-in's OnlineMaps component (the plug-in isn't available here):
// the map's centre (lon, lat), zoom 3..20 and texture size give its corners by Web Mercator tile
// maths (256 px tiles); it keeps the 2D markers, tells listeners when the view changes and draws
// the tooltip beside the cursor. There are no tiles to draw.
using System;
using System.Collections.Generic;
using UnityEngine;

public class OnlineMaps : MonoBehaviour
{
	public int width = 1024;
	public int height = 1024;
	public OnlineMapsMarker[] markers = new OnlineMapsMarker[0];
	public string tooltip = string.Empty;
	public Action OnChangePosition;

	private Vector2 _position;
	private int _zoom = 3;

	/// <summary>
	/// Map centre: x is longitude, y is latitude.
	/// </summary>
	public Vector2 position
	{
		get { return _position; }
		set
		{
			_position = value;
			DispatchEvent(OnlineMapsEvents.changedPosition);
		}
	}

	public int zoom
	{
		get { return _zoom; }
		set
		{
			_zoom = Mathf.Clamp(value, 3, 20);
			DispatchEvent(OnlineMapsEvents.changedPosition);
		}
	}

	/// <summary>
	/// The centre's tile point moved back by half the texture (in tiles), turned into lon/lat.
	/// </summary>
	public Vector2 topLeftPosition
	{
		get { return TileToLatLong(OnlineMapsUtils.LatLongToTilef(_position, _zoom) - new Vector2(width / 512f, height / 512f), _zoom); }
	}

	public Vector2 bottomRightPosition
	{
		get { return TileToLatLong(OnlineMapsUtils.LatLongToTilef(_position, _zoom) + new Vector2(width / 512f, height / 512f), _zoom); }
	}

	void Awake()
	{
		foreach (OnlineMapsMarker marker in markers) marker.Init();
	}

	public OnlineMapsMarker AddMarker(Vector2 markerPosition, Texture2D markerTexture, string label, string tagC)
	{
		OnlineMapsMarker marker = new OnlineMapsMarker { position = markerPosition, texture = markerTexture, label = label, tagC = tagC };
		marker.Init();
		List<OnlineMapsMarker> list = new List<OnlineMapsMarker>(markers);
		list.Add(marker);
		markers = list.ToArray();
		return marker;
	}

	public void RemoveAllMarkers()
	{
		markers = new OnlineMapsMarker[0];
	}

	public void DispatchEvent(OnlineMapsEvents evt)
	{
		if (evt == OnlineMapsEvents.changedPosition && OnChangePosition != null) OnChangePosition();
	}

	void OnGUI()
	{
		if (string.IsNullOrEmpty(tooltip)) return;
		Vector3 m = Input.mousePosition;
		GUI.Label(new Rect(m.x + 16, Screen.height - m.y, 300, 30), tooltip);
	}

	// Inverse of OnlineMapsUtils.LatLongToTilef.
	internal static Vector2 TileToLatLong(Vector2 tile, int zoom)
	{
		double n = 1 << zoom;
		double lon = tile.x / n * 360 - 180;
		double lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * tile.y / n))) * 180 / Math.PI;
		return new Vector2((float)lon, (float)lat);
	}
}
