/// <summary>
/// Ad gender
/// </summary>
public enum AdGender
{
    /// <summary>
    /// UNKNOWN is 0, so it is the default value.
    /// </summary>
    UNKNOWN,
    MALE,
    FEMALE
}

/// <summary>
/// Horizontal position
/// </summary>
public enum AdHorizontalPosition
{
    /// <summary>
    /// CENTER_HORIZONTAL is 0 and the default.
    /// </summary>
    CENTER_HORIZONTAL,
    LEFT,
    RIGHT
}

/// <summary>
/// Use this enum to tell how to mockup an ad
/// </summary>
public enum AdMockupStyle
{
    DARK,
    LIGHT
}

/// <summary>
/// Ad orientation
/// </summary>
public enum AdOrientation
{
    HORIZONTAL,
    VERTICAL
}

/// <summary>
/// Vertical position
/// </summary>
public enum AdVerticalPosition
{
    /// <summary>
    /// CENTER_VERTICAL is 0 and the default.
    /// </summary>
    CENTER_VERTICAL,
    TOP,
    BOTTOM
}
