/*
 * Ping sender that issues a single non-POST request through the web request processor and times
 * it. Send wraps the callbacks in a PingResponseHandler that shares the injected stopwatch. It
 * builds a request with no retries, snapshots the time, then processes the request.
 */
using System;
using BravoNor.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine.Dtos;

namespace BravoNor.Matchmaking {
    public class WebRequestPingSender : PingSender {
        public WebRequestPingSender () { }

        [Inject]
        public WebRequestProcessor Processor { private get; set; }

        [Inject]
        public Stopwatch Watch { private get; set; }

        public void Send (string url, PingStatsHandler onComplete, Action<ServerErrorResponseDto> onError) {
            var handler = new PingResponseHandler (Watch, onComplete, onError);
            var request = new WebRequest {
                DontUseUnity = true,
                IsPost = false,
                RequestBody = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa",
                RetryCount = 0,
                RetryWaitTimeSeconds = 0,
                Url = url,
                ResponseHandler = handler
            };

            // The snapshot is taken last, right before Process, so the time spent building the
            // request is left out of the measured ping.
            Watch.SnapshotTime ();
            Processor.Process (request);
        }
    }
}
