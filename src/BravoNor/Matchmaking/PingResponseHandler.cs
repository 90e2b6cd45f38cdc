/*
 * Handles the response to one ping request. On success it ignores the body and reports the
 * stopwatch's elapsed time under PingStats.PINGTIME_KEY. On error it passes the server error
 * through unchanged. WebRequestPingSender snapshots the shared stopwatch just before it processes
 * the request, so the elapsed time spans the round trip.
 */
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using System;

namespace BravoNor.Matchmaking {
    public class PingResponseHandler : WebRequestResponseHandler
    {
        public PingResponseHandler (Stopwatch watch, PingStatsHandler onSuccess, Action<ServerErrorResponseDto> onError)
        {
            Watch = watch;
            OnSuccess = onSuccess;
            OnError = onError;
        }

        public void HandleSuccessResponse (string responseBody)
        {
            PingStats stats = new PingStats ();
            stats.Stats.Add (PingStats.PINGTIME_KEY, Watch.GetElapsedTime ());
            OnSuccess (stats);
        }

        public void HandleErrorResponse(ServerErrorResponseDto errorDto)
        {
            OnError(errorDto);
        }

        private readonly Stopwatch Watch;
        private readonly PingStatsHandler OnSuccess;
        private readonly Action<ServerErrorResponseDto> OnError;
    }
}
