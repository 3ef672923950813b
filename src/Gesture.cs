/// <summary>
/// Possible gesture results: none, four swipe directions, or a click.
/// </summary>
public enum Gesture {
    none,
    up,
    down,
    left,
    right,
    click,
}
