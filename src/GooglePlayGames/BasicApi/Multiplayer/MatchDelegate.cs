namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A delegate invoked with a turn-based match.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);

}
