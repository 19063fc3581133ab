/*
 * Map control for a textured map object that also keeps a set of 3D markers in step with the map.
 * OnEnable initialises the markers and subscribes OnChangePosition, so each map move repositions
 * every marker from the map's corner coordinates and zoom. Each frame, AfterUpdate raycasts from
 * the mouse, shows a hovered marker's label as the tooltip and sends clicks to a scene object
 * named by that label. Releasing N adds a marker under the cursor. Adding or removing a marker
 * replaces the whole array.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[AddComponentMenu("Infinity Code/Controls/Texture")]
public class OnlineMapsTextureControl : OnlineMapsControlBase
{
    /// <summary>
    /// Adding or removing a marker assigns a new array here instead of changing the old one in
    /// place.
    /// </summary>
    public OnlineMapsMarker3D[] markers3D;
	
    public OnlineMapsMarker3D AddMarker3D(Vector2 markerPosition, GameObject prefab, string tagC, string place)
    {
        List<OnlineMapsMarker3D> markersList = markers3D.ToList();
        OnlineMapsMarker3D newItem = new OnlineMapsMarker3D
        {
            position = markerPosition,
            prefab = prefab,
			label=place,
			tagC=tagC
        };
        // The marker is initialised but not placed here. It is placed on the next
        // OnChangePosition.
        newItem.Init(transform);
        markersList.Add(newItem);
        markers3D = markersList.ToArray();
        return newItem;
    }
	
	protected override void AfterUpdate()
    {
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            OnlineMapsMarker3DInstance marker = hit.collider.gameObject.GetComponent<OnlineMapsMarker3DInstance>();
            if (marker != null)
            {
                // The tooltip is cleared whenever the ray misses or hits a collider without a
                // marker instance.
                api.tooltip = marker.marker.label;
 
                if (Input.GetMouseButtonDown(0))
                {
                    // tagC chooses which component on the object named by the marker's label is
                    // shown. A tag outside these six does nothing on click.
                    if (marker.marker.tagC == "reg")
					{
						GameObject.Find(marker.marker.label).GetComponent<getForecast>().showF();
					}
					else if (marker.marker.tagC == "info")
					{
						GameObject.Find(marker.marker.label).GetComponent<showInfo>().showIn();		
					}
					else if (marker.marker.tagC == "alert")
					{
						GameObject.Find(marker.marker.label).GetComponent<showAlert>().showIn();		
					}
					else if (marker.marker.tagC == "city")
					{
						GameObject.Find(marker.marker.label).GetComponent<getForecastC>().showF();		
					}
					else if (marker.marker.tagC == "mar")
					{
						GameObject.Find(marker.marker.label).GetComponent<getForecastM>().showF();		
					}
					else if (marker.marker.tagC == "com")
					{
						GameObject.Find(marker.marker.label).GetComponent<viewComentsP>().showC();		
					}
                }
            }
            else api.tooltip = string.Empty;
        } else api.tooltip = string.Empty;
		
        if (Input.GetKeyUp(KeyCode.N))
        {
            // Placed at the map coordinates under the mouse, and updated at once so it shows
            // without waiting for the map to move.
            OnlineMapsMarker3D newItem = new OnlineMapsMarker3D { position =   GetCoords() };
            newItem.Init(transform);
            newItem.Update(api.topLeftPosition, api.bottomRightPosition, api.zoom);
            List<OnlineMapsMarker3D> itemsList = markers3D.ToList();
            itemsList.Add(newItem);
            markers3D = itemsList.ToArray();
        }
    }
	
    protected override Vector2 GetCoords()
    {
        return OnlineMapsUtils.GetCoordsFromTexture(api, gameObject);
    }

    protected override Vector2 GetCoords(Vector2 position)
    {
        return OnlineMapsUtils.GetCoordsFromTexture(api, gameObject, position);
    }

    /// <summary>
    /// Subscribes on every enable (OnDisable unsubscribes), then initialises all markers and places
    /// them for the current view.
    /// </summary>
    private void OnEnable()
    {
        api = GetComponent<OnlineMaps>();
        api.OnChangePosition += OnChangePosition;

        // Each marker must be initialised before OnChangePosition can position it.
        foreach (OnlineMapsMarker3D marker in markers3D) marker.Init(transform);
        OnChangePosition();
    }

    private void OnDisable()
    {
        api.OnChangePosition -= OnChangePosition;
    }
	
    private void OnChangePosition()
    {
        Vector2 tl = api.topLeftPosition;
        Vector2 br = api.bottomRightPosition;

        // The corners are read once and shared by every marker in this pass.
        foreach (OnlineMapsMarker3D marker in markers3D) marker.Update(tl, br, api.zoom);
    }
	
    private void RemoveMarker3D(OnlineMapsMarker3D marker)
    {
        List<OnlineMapsMarker3D> markersList = markers3D.ToList();
        markersList.Remove(marker);
        markers3D = markersList.ToArray();

        // The array entry is removed first, and then the marker's scene instance is destroyed if
        // it exists.
        if (marker.instance != null) Destroy(marker.instance);
    }
	
    public void RemoveAllMarker3D()
    {
        // foreach keeps walking the array captured when the loop began, so reassigning markers3D
        // inside the loop does not disturb it. Each pass removes one marker, which leaves an empty
        // array.
        foreach (OnlineMapsMarker3D marker in markers3D)
        {
            List<OnlineMapsMarker3D> markersList = markers3D.ToList();
            markersList.Remove(marker);
            markers3D = markersList.ToArray();

            if (marker.instance != null) Destroy(marker.instance);
        } 
    }
}
