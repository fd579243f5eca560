namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A delegate invoked when an invitation was received.
    /// </summary>
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);

}
