/*
 * Starts an asynchronous challenge against another player, identified by id.
 */
namespace BravoNor.Multiplayer.Networking
{
	public interface IChallengeMatchmakingClient
	{
		void CreateChallengeAsync(string otherPlayerId);
	}
}
