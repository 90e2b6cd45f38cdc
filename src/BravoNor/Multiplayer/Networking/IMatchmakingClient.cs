/*
 * Finds, polls or cancels a match, and confirms presence in a game by id.
 */
namespace BravoNor.Multiplayer.Networking
{
	public interface IMatchmakingClient
	{
		void FindMatchAsync();
		void PollForMatch();
		void CancelMatchmaking();

        void SendImHereRequest(string gameId);
	}
}
