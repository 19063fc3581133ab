// Stand-in for the OnlineMaps map plug-in's OnlineMapsEvents (the plug-in isn't available here):
// the event the scripts dispatch to have the markers placed again.
public enum OnlineMapsEvents
{
	changedPosition
}
