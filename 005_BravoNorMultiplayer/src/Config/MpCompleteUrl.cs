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
	}
}
