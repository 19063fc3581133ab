using UnityEngine;

/// <summary>
/// Class containing the marker.
/// </summary>
[System.Serializable]
public class OnlineMapsMarker
{
    /// <summary>
    /// Definition of method to handle the event when you click at the marker.
    /// </summary>
    /// <param name="marker">Pressed marker.</param>
    public delegate void MarkerEventHandler(OnlineMapsMarker marker);
    
    /// <summary>
    /// An event that occurs when you click on the marker.
    /// </summary>
    public MarkerEventHandler OnClick;

    /// <summary>
    /// An event that occurs when mouse is moved out from the marker.
    /// </summary>
    public MarkerEventHandler OnRollOut;

    /// <summary>
    /// An event that occurs when start hovering over the marker.
    /// </summary>
    public MarkerEventHandler OnRollOver;
    
    /// <summary>
    /// Color array (a cache of texture colors).
    /// </summary>
    public Color[] colors;

    /// <summary>
    /// Align the marker.
    /// </summary>
    public OnlineMapsAlign align = OnlineMapsAlign.Bottom;

    /// <summary>
    /// Flag indicating that marker has a texture.
    /// </summary>
    public bool hasTexture;
    
    /// <summary>
    /// Height.
    /// </summary>
    public int height;

    /// <summary>
    /// Label marker.
    /// </summary>
    public string label = string.Empty;
    
    /// <summary>
    /// A string used to identify the marker.
    /// </summary>
    public string tagC;

    /// <summary>
    /// A link to the function that will be executed when you click on the marker.
    /// </summary>
    public MarkerEventHandler markerEvent;

    /// <summary>
    /// Marker position.
    /// </summary>
    public Vector2 position;

    /// <summary>
    /// The range of zoom.
    /// </summary>
    public OnlineMapsRange range;
    
    /// <summary>
    /// Marker texture.
    /// </summary>
    public Texture2D texture;

    /// <summary>
    /// Width.
    /// </summary>
    public int width;
    
    /// <summary>
    /// Constructor.
    /// </summary>
    public OnlineMapsMarker()
    {
        // Default zoom range is 3 to 20 until range is replaced.
        range = new OnlineMapsRange(3, 20);
    }

    /// <summary>
    /// Return the aligned the marker.
    /// </summary>
    /// <param name="pos">Marker position.</param>
    /// <returns></returns>
    public OnlineMapsVector2i GetAlignedPosition(OnlineMapsVector2i pos)
    {
        // Shifts the pixel anchor so pos becomes the named point of the marker. Example: width 32,
        // height 40, Bottom gives x - 16, y - 40 (bottom centre). Left aligns keep x and Top
        // aligns keep y. Odd sizes round down: width 33 gives 16.
        if (align == OnlineMapsAlign.BottomRight ||
            align == OnlineMapsAlign.Right ||
            align == OnlineMapsAlign.TopRight) pos.x -= width;
        else if (align == OnlineMapsAlign.Bottom ||
            align == OnlineMapsAlign.Center ||
            align == OnlineMapsAlign.Top) pos.x -= width / 2;
        if (align == OnlineMapsAlign.BottomRight ||
            align == OnlineMapsAlign.Bottom ||
            align == OnlineMapsAlign.BottomLeft) pos.y -= height;
        else if (align == OnlineMapsAlign.Left ||
            align == OnlineMapsAlign.Center ||
            align == OnlineMapsAlign.Right) pos.y -= height / 2;

        return pos;
    }

    /// <summary>
    /// Check whether the mouse is over the marker.
    /// </summary>
    /// <param name="mousePosition">Mouse position (in geo coordinate)</param>
    /// <param name="zoom">Current zoom</param>
    /// <returns>Returns true if the marker is under the mouse, false - otherwise.</returns>
    public bool HitTest(Vector2 mousePosition, int zoom)
    {
        Vector2 pos = OnlineMapsUtils.LatLongToTilef(position, zoom);
        // Pixel size in tile units at 256 pixels per tile: a 64-pixel texture spans 0.25.
        float textureWidth = width / 256f;
        float textureHeight = height / 256f;

        // Same alignment rules as GetAlignedPosition, in tile units instead of pixels.
        if (align == OnlineMapsAlign.BottomRight ||
            align == OnlineMapsAlign.Right ||
            align == OnlineMapsAlign.TopRight) pos.x -= textureWidth;
        else if (align == OnlineMapsAlign.Bottom ||
                 align == OnlineMapsAlign.Center ||
                 align == OnlineMapsAlign.Top) pos.x -= textureWidth / 2;
        
        if (align == OnlineMapsAlign.BottomRight ||
            align == OnlineMapsAlign.Bottom ||
            align == OnlineMapsAlign.BottomLeft) pos.y -= textureHeight;
       else if (align == OnlineMapsAlign.Left ||
                align == OnlineMapsAlign.Center ||
                align == OnlineMapsAlign.Right) pos.y -= textureHeight / 2;

        // Both points are projected at the same zoom, so the bounds check compares like with like.
        Vector2 mPos = OnlineMapsUtils.LatLongToTilef(mousePosition, zoom);

        // Edges count as hits. With width and height 0 (no texture), only the exact anchor point
        // hits.
        return (mPos.x >= pos.x && mPos.x <= pos.x + textureWidth && mPos.y >= pos.y && mPos.y <= pos.y + textureHeight);
    }

    /// <summary>
    /// Initialize the marker.
    /// </summary>
    public void Init()
    {
        // Without a texture, width, height and colors keep their previous values. GetPixels throws
        // if the texture is not readable.
        hasTexture = texture != null;
        if (hasTexture)
        {
            colors = texture.GetPixels();
            width = texture.width;
            height = texture.height;
        }
    }
}
