namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Callback that receives a turn-based match.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
