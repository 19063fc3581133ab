/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchors, optionally
 * inset by a pixel offset. They keep the object's depth in front of the camera. Every overload
 * only fills in defaults (Camera.main, zero offset) and forwards to DoScreenPlacement. That method
 * turns the anchor into a screen point and converts it to a world position.
 */
using UnityEngine;

public static class ScreenPlacementExtension {
    
    #region Game Objects
    /// <summary>
    /// The GameObject overloads pass the object's transform. An omitted camera means Camera.main
    /// and an omitted offset means Vector2.zero.
    /// </summary>
    public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }
    #endregion
    
    #region Transforms (Old!)
    /// <summary>
    /// These are the same four overloads as above, but they take a Transform directly.
    /// </summary>
    public static void ScreenPlacement(this Transform target, ScreenPosition position) {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }
    #endregion
    
    /// <summary>
    /// Any enum value without a case leaves screenPosition at zero, so the target moves to the
    /// world origin.
    /// </summary>
    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        
        Vector3 screenPosition = Vector3.zero;
        // ScreenToWorldPoint reads z as the distance from the camera. For example, a camera at z
        // -10 and a target at z 0 give 10, which keeps the target at its current z when the camera
        // faces along +z.
        var distanceFromCamera = -renderingCamera.transform.position.z + target.position.z;
        switch(position) {
            case ScreenPosition.UpperLeft:
                // x is measured inward from the left edge, and y downward from the top edge.
                screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x,                                  Screen.height - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width/2 is integer division, so an odd width such as 801 gives 400.
                screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x,                 Screen.height - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.UpperRight:
                // Example: on an 800x600 screen with offset (10,20), the screen point is
                // (790,580).
                screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x,                   Screen.height - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.Left:
                // In the middle row a positive y offset moves the object down. In the lower row
                // below it moves the object up.
                screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x,                                  Screen.height/2 - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.Middle:
                // The x offset moves right and the y offset moves down from the screen centre, so
                // (10,20) on 800x600 gives (410,280).
                screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x,                 Screen.height/2 - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.Right:
                screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x,                   Screen.height/2 - pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.LowerLeft:
                screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x,                                  pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.LowerMiddle:
                screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x,                 pixelsFromEdge.y, distanceFromCamera));
                break;
            case ScreenPosition.LowerRight:
                // The x offset is measured leftward from the right edge, and y upward from the
                // bottom edge.
                screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x,                   pixelsFromEdge.y, distanceFromCamera));
                break;
        }
        
        // Only the position is set, and rotation and scale are left unchanged.
        target.transform.position = screenPosition;
    }
    
}
