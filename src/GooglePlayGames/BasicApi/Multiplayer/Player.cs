namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A profile for a player in a realtime multiplayer match. The local player is always
    /// the first element of the participant list.
    /// </summary>
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Internal, so only the plugin's own assembly creates players; all values go straight to
        /// PlayGamesUserProfile.
        /// </summary>
        internal Player(string displayName, string playerId,
            string avatarUrl)
            : base(displayName, playerId, avatarUrl)
        {
        }

    }
}
