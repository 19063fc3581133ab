using UnityEngine;

public static class PreviewScreenUtil {
	/// <summary>
	/// The object's renderer bounds on screen through Camera.main: the rect around its eight
	/// corners, in screen pixels (origin bottom left, as WorldToScreenPoint gives them).
	/// </summary>
	public static Rect getObjectBounds(GameObject go){
		Bounds b = go.renderer.bounds;
		Vector3 c = b.center;
		Vector3 e = b.extents;
		float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
		for(int i = 0; i < 8; i++){
			Vector3 corner = new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z));
			Vector3 p = Camera.main.WorldToScreenPoint(corner);
			xMin = Mathf.Min(xMin, p.x);
			xMax = Mathf.Max(xMax, p.x);
			yMin = Mathf.Min(yMin, p.y);
			yMax = Mathf.Max(yMax, p.y);
		}
		return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
	}
}
