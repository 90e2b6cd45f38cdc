/*
 * Makes a request fail on purpose. Start lowers the request's ForcedRetryCount and starts a
 * coroutine that waits one frame. Unless cancelled by then, it passes the request and a
 * ForcedFailure error to the callback. IsRetrying always reports true.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using System.Collections;
using System;

namespace BravoNor.Multiplayer.Networking
{
    public class ForcedRetryCancelable : Cancelable
    {
        private readonly IRoutineRunner RoutineRunner;
        private readonly ChannelLogger Logger;
        private readonly WebRequest Request;
        private readonly Action<WebRequest, ServerErrorResponseDto> Callback;

        private bool IsCancelled;

        public ForcedRetryCancelable(IRoutineRunner routineRunner, ChannelLogger logger, WebRequest request, Action<WebRequest, ServerErrorResponseDto> callback)
        {
            RoutineRunner = routineRunner;
            Logger = logger;
            Request = request;
            Callback = callback;
        }

        public void Start()
        {
            // The count drops when Start runs, even if the cancelable is cancelled before the
            // failure is delivered.
            Request.ForcedRetryCount--;
            RoutineRunner.StartCoroutine(WaitOneFrameThenCompete());
        }

        private IEnumerator WaitOneFrameThenCompete()
        {
            // Yielding null delays one frame, so the callback never runs inside Start itself.
            yield return null;
            if (!IsCancelled)
            {
                Complete();
            }
        }

        private void Complete()
        {
            Logger.LogDebug("NET", string.Format("Forced failure of {0}", Request.Url));
            var failure = new ServerErrorResponseDto { ErrorCode = ServerErrorResponseDto.ErrorCodes.ForcedFailure };
            Callback(Request, failure);
        }

        public bool IsRetrying { get { return true; } }

        public void Cancel()
        {
            // Cancel only suppresses the callback. It does not undo the count change.
            IsCancelled = true;
        }
    }
}
