using UnityEngine;

/// <summary>
/// Class instance of the 3D marker.
/// </summary>
public class OnlineMapsMarker3DInstance : MonoBehaviour
{
    /// <summary>
    /// A reference to the marker.
    /// </summary>
    public OnlineMapsMarker3D marker;

    void Awake()
    {
        // Unity sends mouse events such as OnMouseUp only to objects with a collider.
        if (collider == null) gameObject.AddComponent<BoxCollider>();
    }

    void OnMouseUp()
    {
        print("Hola");
    }
}
