/*
 * Builds multiplayer endpoint addresses by prefixing a configurable base address to fixed paths
 * held in one static table. Because the table is static, a SetUrl call on any instance changes the
 * base for every instance, and GetUrl reads both the base and the path from that shared table on
 * each call.
 */
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Config
{
	public class MultiplayerUrlFactory
	{
		/// <summary>
		/// Shared by all instances. The BaseUrl entry holds the base address itself and stays empty
		/// until SetUrl runs.
		/// </summary>
		private static readonly Dictionary<MpCompleteUrl, string> Lookup = new Dictionary<MpCompleteUrl, string>
		{
			{MpCompleteUrl.InitGame, "/pvp/v1/initGame"},
			{MpCompleteUrl.ImHere, "/matchmaking/v1/joinMatch"},
			{MpCompleteUrl.GameComplete, "/pvp/v1/winGame"},
			{MpCompleteUrl.MatchMaking, "/matchmaking/v1/makeMatch"},
			{MpCompleteUrl.MatchPoll, "/matchmaking/v1/matchPoll"},
			{MpCompleteUrl.PvPPlay, "/pvp/v1/pvpSendUpdate"},
			{MpCompleteUrl.PvPPoll, "/pvp/v1/pvpPoll"},
			{MpCompleteUrl.BaseUrl, ""},
			{MpCompleteUrl.CreateChallenge, "/matchmaking/v1/createChallenge"},
			{MpCompleteUrl.Ranks, "/pvp/v1/friendPvpData"},
			{MpCompleteUrl.CancelMatchMaking, "/matchmaking/v1/cancelMatch"},
		};

		public void SetUrl(string baseUrl)
		{
			Lookup[MpCompleteUrl.BaseUrl] = baseUrl;
		}

		/// <summary>
		/// With base B, GetUrl(MpCompleteUrl.PvPPoll) returns B followed by "/pvp/v1/pvpPoll".
		/// Before SetUrl it returns just the path. WinMatch has the same value as GameComplete, so
		/// it maps to "/pvp/v1/winGame".
		/// </summary>
		public virtual string GetUrl(MpCompleteUrl key)
		{
			return string.Format("{0}{1}", Lookup[MpCompleteUrl.BaseUrl], Lookup[key]);
		}
		public virtual string GetBaseUrl()
		{
			return Lookup[MpCompleteUrl.BaseUrl];
		}
	}
}
