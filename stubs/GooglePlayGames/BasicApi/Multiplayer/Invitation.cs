// Stand-in for GooglePlayGames.BasicApi.Multiplayer.Invitation; the game only names it in the
// InvitationReceivedDelegate in src/, so it has no members.

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}
