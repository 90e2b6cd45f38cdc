// Stands in for BestHTTP.Statistics: the counts HTTPManager.GetGeneralStatistics reports.
using System;

namespace BestHTTP.Statistics
{
	[Flags]
	public enum StatisticsQueryFlags
	{
		Connections = 1,
		Cache = 2,
		All = Connections | Cache
	}

	public struct GeneralStatistics
	{
		// HTTP clients kept (one for each certificate check and connect timeout in use).
		public int Connections;
		public int ActiveConnections;
		public int FreeConnections;
		// Connections are never recycled here.
		public int RecycledConnections;
		// Ended or streamed requests whose callbacks wait for HTTPManager.OnUpdate.
		public int RequestsInQueue;
		// Nothing is cached here.
		public int CacheEntityCount;
		public ulong CacheSize;
	}
}
