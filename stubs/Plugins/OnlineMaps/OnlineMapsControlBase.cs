// Stand-in for the OnlineMaps map plug-in's OnlineMapsControlBase (the plug-in isn't available
// here): the map's input. While the cursor is over the map the scroll wheel zooms, hovering a 2D
// marker shows its label as the tooltip and a click calls its OnClick; the control's own
// AfterUpdate follows. Nothing while dont is set (a popup is open).
using UnityEngine;

public abstract class OnlineMapsControlBase : MonoBehaviour
{
	public OnlineMaps api;
	public bool dont;

	protected abstract Vector2 GetCoords();

	protected abstract Vector2 GetCoords(Vector2 position);

	/// <summary>
	/// The cursor's ray hits the map object's collider.
	/// </summary>
	protected virtual bool HitTest()
	{
		RaycastHit hit;
		return GetComponent<Collider>().Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue);
	}

	protected virtual void AfterUpdate()
	{
	}

	protected void Update()
	{
		if (dont) return;
		OnlineMapsMarker hovered = null;
		if (HitTest())
		{
			float wheel = Input.GetAxis("Mouse ScrollWheel");
			if (wheel > 0) api.zoom++;
			else if (wheel < 0) api.zoom--;

			Vector2 coords = GetCoords();
			foreach (OnlineMapsMarker marker in api.markers)
			{
				if (marker.range.InRange(api.zoom) && marker.HitTest(coords, api.zoom)) hovered = marker;
			}
			if (hovered != null && hovered.OnClick != null && Input.GetMouseButtonDown(0)) hovered.OnClick(hovered);
		}
		api.tooltip = hovered != null ? hovered.label : string.Empty;
		AfterUpdate();
	}
}
