// Stand-in for the OnlineMaps map plug-in's OnlineMapsUtils (the plug-in isn't available here):
// Web Mercator tile coordinates, and the lon/lat under a screen point for a map on a 3D object
// or on a GUITexture.
using System;
using UnityEngine;

public static class OnlineMapsUtils
{
	/// <summary>
	/// lon/lat (x, y) to tile coordinates at zoom (2^zoom tiles a side, y growing southwards).
	/// </summary>
	public static Vector2 LatLongToTilef(Vector2 p, int zoom)
	{
		double n = 1 << zoom;
		double lat = p.y * Math.PI / 180;
		double x = (p.x + 180) / 360 * n;
		double y = (1 - Math.Log(Math.Tan(lat) + 1 / Math.Cos(lat)) / Math.PI) / 2 * n;
		return new Vector2((float)x, (float)y);
	}

	public static Vector2 GetCoordsFromTexture(OnlineMaps api, GameObject go)
	{
		return GetCoordsFromTexture(api, go, Input.mousePosition);
	}

	/// <summary>
	/// Where the ray through the screen point hits the map object's collider, in lon/lat: the
	/// inverse of the placement OnlineMapsMarker3D.Update gives a marker (local x 5..-5 from left
	/// to right, local z -5.4..4.6 from top to bottom). Zero when the ray misses the map.
	/// </summary>
	public static Vector2 GetCoordsFromTexture(OnlineMaps api, GameObject go, Vector2 point)
	{
		RaycastHit hit;
		if (!go.GetComponent<Collider>().Raycast(Camera.main.ScreenPointToRay(point), out hit, float.MaxValue)) return Vector2.zero;
		Vector3 local = go.transform.InverseTransformPoint(hit.point);
		float fx = 0.5f - local.x / 10;
		float fy = local.z / 10 + 0.54f;
		Vector2 tl = api.topLeftPosition;
		Vector2 br = api.bottomRightPosition;
		return new Vector2(tl.x + fx * (br.x - tl.x), tl.y - fy * (tl.y - br.y));
	}

	public static Vector2 GetCoordsFromGUITexture(OnlineMaps api, GUITexture gt)
	{
		return GetCoordsFromGUITexture(api, gt, Input.mousePosition);
	}

	/// <summary>
	/// The point's place in the texture's screen rect (bottom-left origin) taken linearly
	/// between the map's corners in tile coordinates, then back to lon/lat.
	/// </summary>
	public static Vector2 GetCoordsFromGUITexture(OnlineMaps api, GUITexture gt, Vector2 point)
	{
		Rect r = gt.GetScreenRect();
		float fx = (point.x - r.x) / r.width;
		float fy = (point.y - r.y) / r.height;
		Vector2 tl = LatLongToTilef(api.topLeftPosition, api.zoom);
		Vector2 br = LatLongToTilef(api.bottomRightPosition, api.zoom);
		return OnlineMaps.TileToLatLong(new Vector2(tl.x + fx * (br.x - tl.x), br.y + fy * (tl.y - br.y)), api.zoom);
	}
}
