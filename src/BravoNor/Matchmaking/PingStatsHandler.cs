/*
 * Callback that receives the stats from a ping.
 */
namespace BravoNor.Matchmaking
{
	public delegate void PingStatsHandler(PingStats stats);
}
