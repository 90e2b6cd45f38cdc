/*
 * Lists the string names for payload kinds carried in PVP envelope messages. These cover command
 * success and failure, PVP responses and game state, joining with a ticket, and the PVP turn
 * actions: play, end turn, target selection, superblock and mulligan steps.
 */
namespace BravoNor.Engine.Dtos
{
    public class EnvelopeMessageDataType
    {
        public const string COMMAND_SUCCESS = "CommandSuccess";
        public const string COMMAND_FAILURE = "CommandFailure";
	    public const string CLIENT_PVP_RESPONSE = "ClientPvpResponse";
        public const string SET_GAME_STATE = "SetGameState";
		/// <summary>
		/// The constant name mentions a ticket, but the string itself is only "JoinGame".
		/// </summary>
		public const string JOIN_GAME_WITH_TICKET = "JoinGame";
	    public const string PVP_PLAY = "PvpPlay";
	    public const string PVP_ENDTURN = "PvpEndTurn";
	    public const string PVP_SELECTTARGET = "PvpSelectTarget";
	    public const string PVP_END_SUPERBLOCK = "PvpEndSuperblock";
		public const string PVP_PLAY_SUPERBLOCK = "PvpPlaySuperblock";
		public const string PVP_END_MULLIGAN = "PvpEndMulligan";
	    public const string PVP_MULLIGAN = "PvpMulligan";
    }
}
