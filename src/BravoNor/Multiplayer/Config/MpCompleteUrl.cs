namespace BravoNor.Multiplayer.Config
{
	public enum MpCompleteUrl
	{
		ImHere,
		MatchMaking,
		MatchPoll,
		PvPPlay,
		InitGame,
		PvPPoll,
		GameComplete,
		BaseUrl,
		CreateChallenge,
		Ranks,
		CancelMatchMaking,
		// The win report goes to the game-complete endpoint.
		WinMatch = GameComplete,
	}
}
