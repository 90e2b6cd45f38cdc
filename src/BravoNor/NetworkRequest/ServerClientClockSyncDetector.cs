/*
 * Tracks how far the client clock is from the server's using a millisecond epoch timestamp header.
 * After Init subscribes, the header is read from every HTTP response reported by the response
 * delegate factory. Each parsable header updates the delta, the check time and the out-of-sync
 * flag. A response without the header leaves all three unchanged.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;
using strange.extensions.injector.api;

namespace BravoNor.NetworkRequest
{
	public class ServerClientClockSyncDetector
	{
		public const string SERVER_UTCTIME_RESPONSE_HEADER_NAME = "x-pvzh-utc";
		public readonly TimeSpan AcceptableTimeDelta = TimeSpan.FromMinutes(10);

		[Inject]
		public HttpResponseDelegateFactory ResponseDelegateFactory { private get; set; }

		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		public virtual bool IsClientOutOfSyncWithServer { get; private set; }

		public long CurrentSyncDeltaFromServer { get; private set; }

		public DateTime LastSyncCheckTime { get; private set; }

		public void Init()
		{
			ResponseDelegateFactory.ResponseReceived += OnHttpResponseReceived;
		}

		private void OnHttpResponseReceived(object sender, HttpResponseReceivedEventArgs e)
		{
			long serverUtcTimeStamp;

			// Only the first value of the header is parsed; a non-numeric value is skipped like a
			// missing header.
			if (e.ResponseHeaders != null
				&& e.ResponseHeaders.ContainsKey(SERVER_UTCTIME_RESPONSE_HEADER_NAME)
				&& long.TryParse(e.ResponseHeaders[SERVER_UTCTIME_RESPONSE_HEADER_NAME][0], out serverUtcTimeStamp))
			{
				// Delta is server minus client. Server 1,000,600,000 and client 1,000,000,000 give
				// 600,000, exactly ten minutes. That is not greater than the limit, so the client
				// stays in sync.
				long currentDelta = GetCurrentDeltaWithServer(serverUtcTimeStamp);
				CurrentSyncDeltaFromServer = currentDelta;
				LastSyncCheckTime = DateTimeFactory.UtcNow();

				if (Math.Abs(currentDelta) > AcceptableTimeDelta.TotalMilliseconds)
				{
					IsClientOutOfSyncWithServer = true;
				}
				else
				{
					IsClientOutOfSyncWithServer = false;
				}

				ChannelLogger.LogVerbose(
					LogChannels.NETWORK,
					String.Format(
						"Server time: {0}, client time: {1}, current delta: {2}, IsClientOutOfSyncWithServer: {3}",
						serverUtcTimeStamp,
						DateTimeFactory.UtcNow().ToEpochTimeMillisInt64(),
						currentDelta,
						IsClientOutOfSyncWithServer
						)
					);
			}
		}

		private long GetCurrentDeltaWithServer(long serverUtcTimeStamp)
		{
			long clientLocalTimeStamp = DateTimeFactory.UtcNow().ToEpochTimeMillisInt64();
			long delta = serverUtcTimeStamp - clientLocalTimeStamp;

			return delta;
		}
	}
}
