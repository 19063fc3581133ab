// Stand-in for the OnlineMaps map plug-in's OnlineMapsTile (the plug-in isn't available here):
// the tile type OnlineMapsBufferZoom lists; no tiles are downloaded here, so it holds nothing.
public class OnlineMapsTile
{
}
