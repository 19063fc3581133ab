// Stand-in for the Android native plug-in's AndroidDialogResult (the plug-in isn't available
// here): the button a dialog was answered with.
public enum AndroidDialogResult
{
	YES,
	NO
}
