using UnityEngine;

/// <summary>
/// Est auto C.
/// <para>
/// No se utiiza, no se puede cerrar la DB
/// </para>
/// </summary>
public class estAutoCR : MonoBehaviour {
	public bool show;
	public Texture2D back,infoT;
	public GUIStyle cerrar;
	public string infoS;
	void OnGUI()
	{
		// Centres a box two thirds of the screen in each direction. For example, on 1024x768 this
		// gives Rect(171, 128, 682.7, 512).
		Rect infoRect = new Rect(Screen.width/2-Screen.width/3,Screen.height/2-Screen.height/3,Screen.width/1.5f,Screen.height/1.5f);
		GUI.BeginGroup(infoRect);
		GUI.DrawTexture(new Rect(0,0,infoRect.width,infoRect.height),back);
		if (GUI.Button(new Rect(Screen.width,Screen.height,Screen.width/20.48f,Screen.height/15.36f),string.Empty,cerrar))
		{
		}
		GUI.EndGroup();
	}
}
