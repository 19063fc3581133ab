// Stand-in for the OnlineMaps map plug-in's OnlineMapsAlign (the plug-in isn't available here):
// the nine points of a marker that can sit on its position.
public enum OnlineMapsAlign
{
	TopLeft,
	Top,
	TopRight,
	Left,
	Center,
	Right,
	BottomLeft,
	Bottom,
	BottomRight
}
