/*
 * Draws the back texture stretched over the whole screen on every GUI pass.
 */
using UnityEngine;

public class background : MonoBehaviour {
	public Texture2D back;
	void OnGUI(){
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), back);
	}
}
