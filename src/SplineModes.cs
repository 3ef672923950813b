/// <summary>
/// Spline settings: endpoint handling, orientation source, and wrap behavior.
/// </summary>
public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
}
public enum eOrientationMode
{
    NODE,
    TANGENT
}
public enum eWrapMode
{
    ONCE,
    LOOP
};
