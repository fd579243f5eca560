/// <summary>
/// Ad size
/// </summary>
public enum AdSize
{
    /// <summary>
    /// Values run from 0 to 4 in declaration order. Inserting a member shifts existing values.
    /// </summary>
    BANNER,
    IAB_MRECT,
    IAB_BANNER,
    IAB_LEADERBOARD,
    SMART_BANNER
}
