/*
 * Crossfades a GUI background drawn at 1024x768. NewBackground keeps the old texture and sets an
 * end time. While that time lies ahead, OnGUI draws the old texture fading out beneath the new one
 * fading in.
 */
using UnityEngine;

public class fadeTextures : MonoBehaviour
{
	private Texture2D textureBackground;
	private Texture2D previousBackground;
	private float crossfadeEnd;
	public float crossfadeDuration = 2f;
	
	void OnGUI()
	{
		var prevColor = GUI.color;
		var alpha = 1f;
		if (crossfadeEnd > Time.time)
		{
			// alpha rises from 0 to 1 over the fade. With a 2 second duration and 1.5 s left,
			// alpha is 1 - 0.75 = 0.25, and the old texture is drawn at 0.75.
			alpha = 1 - (crossfadeEnd - Time.time) / crossfadeDuration;
			if (previousBackground != null)
			{
				GUI.color = new Color(1,1,1, 1 - alpha);
				GUI.DrawTexture(new Rect(0, 0, 1024, 768), previousBackground, ScaleMode.ScaleToFit);
			}
		}
		GUI.color = new Color(1,1,1, alpha);
		GUI.DrawTexture(new Rect(0, 0, 1024, 768), textureBackground, ScaleMode.ScaleToFit);
		GUI.color = prevColor;
	}
	
	private void NewBackground(Texture2D back)
	{
		previousBackground = textureBackground;
		textureBackground = back;
		crossfadeEnd = Time.time + crossfadeDuration;
	}
}
