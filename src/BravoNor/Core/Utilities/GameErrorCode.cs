namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Why a game could not be set up or go on. None, the default, is no error.
	/// </summary>
	public enum GameErrorCode
	{
		None,
		SERVER_EXCEPTION,
		UNSUPPORTED_CONTENT_VERSION,
		SERVICE_FAILURE,
		NETWORK_ERROR,
		PLAYER_NOT_IN_STARTING_STATE,
		CLIENT_MATCHMAKING_GET_QUEUE_TICKET_ERROR,
		CLIENT_MATCHMAKING_NETWORK_ERROR,
		CLIENT_GAME_INIT_ERROR,
		CLIENT_GAME_INIT_NETWORK_ERROR,
		CLIENT_PVP_NETWORK_ERROR,
		FindGameDisconnection,
		GameDisconnection
	}
}
