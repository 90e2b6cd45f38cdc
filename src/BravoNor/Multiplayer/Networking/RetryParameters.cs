/*
 * Carries the retry count, retry delay and forced retry count as one value.
 */
namespace BravoNor.Multiplayer.Networking
{
	public struct RetryParameters
	{
		public int RetryCount;
		public float RetryDelay;
		public int ForcedRetryCount;
	}
}
