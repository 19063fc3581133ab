/*
 * Stretches the map texture over the whole screen on every GUI pass.
 */
using UnityEngine;

public class drawMap : MonoBehaviour {
	public Texture2D map;

	void OnGUI () {
	    GUI.DrawTexture(new Rect(0f,0f, Screen.width, Screen.height), map);
    }
}
