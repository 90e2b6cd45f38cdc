/*
 * Supplies retry settings for polling plays and for sending plays.
 */
namespace BravoNor.Multiplayer.Networking
{
	public interface PvpRetryParametersFactory
	{
		RetryParameters GetPlayPollingRetryParameters();

		RetryParameters GetPlaySendingRetryParameters();
	}
}
