// Stand-in for the Android native plug-in's BaseAndroidPopup (the plug-in isn't available here):
// a native popup's title and message, and its events to listeners.
public class BaseAndroidPopup : EventDispatcher
{
	public string title;
	public string message;
}
