// Stand-in for the Android native plug-in's AN_PoupsProxy (the plug-in isn't available here):
// the device's dialog, drawn on screen with GUI (title, message, two buttons). A click sends
// "onPopUpCallBack" with "0" (yes) or "1" (no) to the GameObject named "AndroidPopUp", as the
// device does, and the dialog goes away.
using UnityEngine;

public class AN_PoupsProxy : MonoBehaviour
{
	private string title;
	private string message;
	private string yes;
	private string no;

	public static void showDialog(string title, string message, string yes, string no)
	{
		AN_PoupsProxy dialog = new GameObject("AN_PoupsProxy").AddComponent<AN_PoupsProxy>();
		dialog.title = title;
		dialog.message = message;
		dialog.yes = yes;
		dialog.no = no;
	}

	void OnGUI()
	{
		// Over everything else, as the device's dialog is.
		GUI.depth = -1000;
		Rect box = new Rect(Screen.width / 2 - 250, Screen.height / 2 - 120, 500, 240);
		GUI.Box(box, string.Empty);
		GUI.Label(new Rect(box.x + 20, box.y + 10, 460, 40), title);
		GUI.Label(new Rect(box.x + 20, box.y + 60, 460, 100), message);
		if (GUI.Button(new Rect(box.x + 20, box.y + 180, 220, 40), yes)) answer("0");
		if (GUI.Button(new Rect(box.x + 260, box.y + 180, 220, 40), no)) answer("1");
	}

	private void answer(string buttonIndex)
	{
		Destroy(gameObject);
		GameObject.Find("AndroidPopUp").SendMessage("onPopUpCallBack", buttonIndex);
	}
}
