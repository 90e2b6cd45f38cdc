/*
 * String values of the "ty" field in PvP responses, used as keys by HttpResponseCommandFactory.
 * Matching uses the dictionary's default ordinal, case-sensitive comparison. So the server must
 * send these exact spellings.
 */
namespace BravoNor.Multiplayer.Networking {
	public class PvpResponseType {
		public const string INVALID_DECK = "InvalidDeck";
		public const string JOIN_MATCH = "JoinMatch";
		public const string PLAY_RESPONSE = "PlayResponse";
		public const string WAITING_FOR_MATCH = "WaitingForMatch";
		public const string DUPLICATE_POLL = "DuplicatePoll";
		public const string MATCH_READY = "MatchReady";
		/// <summary>
		/// The constant's name and its value differ; lookups match on the value.
		/// </summary>
		public const string GAME_INIT = "InitialGameState";
		public const string REPOLL_FOR_MATCH = "RepollForMatch";
		public const string PVP_MESSAGES = "PvpMessages";
		public const string MATCH_FAILED = "MatchFailed";
		public const string PLAY = "Play";
		public const string INVALID_PLAY = "InvalidPlay";           //Player attempted to cheat in a game
		public const string OPPONENT_INVALID_GAMESTATE = "OpponentsGamestateInvalid";       //Player has intentionally or unintentionally broken gameState
	}
}
