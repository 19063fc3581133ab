/*
 * Map control whose coordinate lookups and hit tests go through this object's GUITexture. OnEnable
 * fetches the OnlineMaps component, or logs an error and destroys the control when no GUITexture
 * is present.
 */
using UnityEngine;

[AddComponentMenu("Infinity Code/Controls/GUITexture")]
public class OnlineMapsGUITextureControl : OnlineMapsControlBase
{
    #region Methods

    protected override Vector2 GetCoords()
    {
        return OnlineMapsUtils.GetCoordsFromGUITexture(api, guiTexture);
    }

    protected override Vector2 GetCoords(Vector2 position)
    {
        return OnlineMapsUtils.GetCoordsFromGUITexture(api, guiTexture, position);
    }

    protected override bool HitTest()
    {
        return guiTexture.HitTest(Input.mousePosition);
    }

    private void OnEnable()
    {
        if (guiTexture == null)
        {
            Debug.LogError("Can not find GUITexture.");
            Destroy(this);
        }
        else
        {
            api = GetComponent<OnlineMaps>();
        }
    }

    #endregion
}
