/// <summary>
/// The nine screen anchors ScreenPlacementExtension places an object at.
/// </summary>
public enum ScreenPosition {
    UpperLeft,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight
}
