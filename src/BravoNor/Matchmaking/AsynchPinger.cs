/*
 * Sends a ping to the persistence server and forwards the outcome. Errors go to the retry-report
 * signal. Successful stats are combined with any extra stats queued since the last success, and
 * then PingStatsSignal is dispatched.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Matchmaking;
using BravoNor.NetworkRequest;
using BravoNor.PVP;
using System.Collections;
using BravoNor.Engine.Dtos;

namespace BravoNor.Matchmaking
{
	public class AsynchPinger : Pinger
	{
		private readonly PingSender PingBoss;
		private readonly ServerEnvironment ServerEnvironment;
		private readonly PingStatsSignal PingStatsSignal;
		private readonly SendCopernicusPvpRetrySignal ReportErrorSignal;
		private readonly Hashtable AddedStats;

		[Construct]
		public AsynchPinger
		(
			PingSender pingBoss,
			ServerEnvironment serverEnvironment,
			PingStatsSignal pingStatsSignal,
			SendCopernicusPvpRetrySignal reportErrorSignal
		)
		{
			ReportErrorSignal = reportErrorSignal;
			PingBoss = pingBoss;
			ServerEnvironment = serverEnvironment;
			PingStatsSignal = pingStatsSignal;
			AddedStats = new Hashtable();
		}

		#region Pinger
		public void Ping()
		{
			// The base URL is followed directly by "v1/ping" with no separator added between them.
			string environment = string.Format("{0}{1}/{2}", ServerEnvironment.GetBasePersistenceUrl(), "v1", "ping");
			PingBoss.Send(environment, OnComplete, OnError);
		}

		public void AdditionalStats(string key, object value)
		{
			// A key already queued before the next completed ping takes the newer value.
			AddedStats[key] = value;
		}

		#endregion Pinger

		private void OnError(ServerErrorResponseDto error)
		{
			ReportErrorSignal.Dispatch(error);
		}

		protected virtual void OnComplete(PingStats stats)
		{
			// Merging happens before dispatch so listeners see the extras, and Clear comes after
			// so they are sent only once. OnError leaves the queue intact for the next successful
			// ping.
			HashtableMerger.Merge(AddedStats, stats.Stats);
			PingStatsSignal.Dispatch(stats);
			AddedStats.Clear();
		}
	}
}
