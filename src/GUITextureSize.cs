/*
 * Stretches a GUITexture once at start so it covers the whole screen while keeping the texture's
 * aspect ratio, then centres it by giving the inset a negative half-size offset.
 */
using UnityEngine;

public class GUITextureSize : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Rect pixelInsetRect = guiTexture.pixelInset;
		float screenWidthToSwatch = (float)Screen.width / guiTexture.texture.width;
        float screenHeightToSwatch = (float)Screen.height / guiTexture.texture.height;
        // The larger ratio wins so the image overfills. For example, a 1920x1080 screen and a
        // 1024x1024 texture give ratios 1.875 and 1.05, so the image becomes 1920x1920.
        if (screenWidthToSwatch > screenHeightToSwatch)
        {
           pixelInsetRect.width = Screen.width;
           pixelInsetRect.height = (screenWidthToSwatch*guiTexture.texture.height);
        }
        else
        {
            pixelInsetRect.height = Screen.height;
            pixelInsetRect.width = (screenHeightToSwatch*guiTexture.texture.width);
         }                               
         pixelInsetRect.x = pixelInsetRect.width/-2f ;
         pixelInsetRect.y = pixelInsetRect.height/-2f ;
         guiTexture.pixelInset = pixelInsetRect;  
	}
}
