using System.Collections.Generic;

/// <summary>
/// Class containing the tiles for the specified zoom.
/// </summary>
[System.Serializable]
public class OnlineMapsBufferZoom
{
    /// <summary>
    /// Zoom.
    /// </summary>
    public readonly int id;

    /// <summary>
    /// Buffered tiles.
    /// </summary>
    public readonly List<OnlineMapsTile> tiles;

    /// <summary>
    /// Initialize buffer for specified zoom.
    /// </summary>
    /// <param name="zoom">Zoom</param>
    public OnlineMapsBufferZoom(int zoom)
    {
        // Both fields are readonly, so the zoom and the list object stay fixed; the list starts
        // empty.
        id = zoom;
        tiles = new List<OnlineMapsTile>();
    }
}
