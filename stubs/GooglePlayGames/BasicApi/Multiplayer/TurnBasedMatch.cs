// Stand-in for GooglePlayGames.BasicApi.Multiplayer.TurnBasedMatch; the game only names it in
// the MatchDelegate in src/, so it has no members.

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch
    {
    }
}
