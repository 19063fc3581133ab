using UnityEngine;

/// <summary>
/// Class of the 3D marker.
/// </summary>
[System.Serializable]
public class OnlineMapsMarker3D
{
    private bool _enabled = true;

    /// <summary>
    /// Prefab of 3D marker.
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// Marker position.
    /// </summary>
    public Vector2 position;

    /// <summary>
    /// The range of zoom.
    /// </summary>
    public OnlineMapsRange range;

    /// <summary>
    /// Istance of 3D marker,
    /// </summary>
    [HideInInspector]
    public GameObject instance;

    /// <summary>
    /// A string used to identify the marker.
    /// </summary>
    public string tagC;

    /// <summary>
    /// Marker label.
    /// </summary>
    public string label = string.Empty;

    /// <summary>
    /// Constructor.
    /// </summary>
    public OnlineMapsMarker3D()
    {
        range = new OnlineMapsRange(3, 20);
    }

    /// <summary>
    /// SetActive is called only when the value changes. Init hides each new instance itself, as the
    /// flag may already be false. instance must exist whenever the value changes.
    /// </summary>
    private bool enabled
    {
        get { return _enabled; }
        set
        {
            if (_enabled != value)
            {
                _enabled = value;
                instance.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Initialize 3D marker.
    /// </summary>
    /// <param name="parent">Attach marker to object.</param>
    public void Init(Transform parent)
    {
        if (prefab == null)
        {
            // Without a prefab, a cube scaled to 0.1 x 1 x 0.1 is used.
            instance = GameObject.CreatePrimitive(PrimitiveType.Cube);
            instance.transform.localScale = new Vector3(0.1f, 1.0f, 0.1f);
        }
        else instance = (GameObject)Object.Instantiate(prefab);
        instance.transform.parent = parent;

        // The back link lets the instance component reach this marker.
        instance.AddComponent<OnlineMapsMarker3DInstance>().marker = this;

        // Starts hidden; Update shows it once it is in zoom range and in view.
        _enabled = false;
        instance.SetActive(false);
    }

    /// <summary>
    /// Update marker position.
    /// </summary>
    /// <param name="topLeft">The geographic coordinates of the upper left corner of the map.</param>
    /// <param name="bottomRight">The geographic coordinates of the lower right corner of the map.</param>
    /// <param name="zoom">Map zoom.</param>
    public void Update(Vector2 topLeft, Vector2 bottomRight, int zoom)
    {
        // Does nothing before Init.
        if (instance == null) return;
        if (!range.InRange(zoom)) enabled = false;
        else
        {
            // Latitude falls from topLeft to bottomRight, and longitude rises. Points on the edge
            // stay visible.
            if (position.y > topLeft.y || position.y < bottomRight.y) enabled = false;
            else if (position.x < topLeft.x || position.x > bottomRight.x) enabled = false;
            else enabled = true;
        }
        if (!enabled) return;
        // Fractions across the view: 0 at topLeft and 1 at bottomRight.
        float fx = (position.x - topLeft.x)/(bottomRight.x - topLeft.x);
        float fy = (topLeft.y - position.y)/(topLeft.y - bottomRight.y);

        // x is flipped: fx 0 gives 5, fx 1 gives -5. fy 0 gives -5.4, fy 1 gives 4.6, so the
        // centre maps to (0, 0.4).
        fx = (fx - 0.5f)*-10;
        fy = (fy - 0.54f)*10;

        instance.transform.localPosition = new Vector3(fx, 0, fy);
    }

    /// <summary>
    /// Reinitialize 3D marker.
    /// </summary>
    /// <param name="topLeft">The geographic coordinates of the upper left corner of the map.</param>
    /// <param name="bottomRight">The geographic coordinates of the lower right corner of the map.</param>
    /// <param name="zoom">Map zoom.</param>
    public void Reinit(Vector2 topLeft, Vector2 bottomRight, int zoom)
    {
        // Keeps the old parent so the new instance is created under it. The bool test is also
        // false for a destroyed object.
        if (instance)
        {
            Transform par = instance.transform.parent;
            Object.Destroy(instance);
            Init(par);
        }

        // Runs even without an instance, and then returns at once.
        Update(topLeft, bottomRight, zoom);
    }
}
