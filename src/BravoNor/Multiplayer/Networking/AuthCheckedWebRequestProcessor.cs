/*
 * Holds each web request until the auth token checker says it is ready, then passes it to an
 * injected inner processor. Process wraps the request in a private cancelable, starts the wait and
 * returns that handle at once, before anything is sent. If Cancel runs before readiness, the
 * stored request is cleared and the readiness callback sends nothing. If the request has already
 * gone out, Cancel is forwarded to the inner handle. IsRetrying is false until the inner request
 * exists.
 */
using strange.extensions.injector.api;
using BravoNor.Multiplayer.Identity;

namespace BravoNor.Multiplayer.Networking
{
    public class AuthCheckedWebRequestProcessor : WebRequestProcessor
    {
        [Inject]
        public ValidAuthTokenChecker ValidAuthTokenChecker { private get; set; }

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        public Cancelable Process(WebRequest request)
        {
            AuthCheckCancelable cancelable = new AuthCheckCancelable(
                request,
                WebRequestProcessor,
                ValidAuthTokenChecker
            );
            cancelable.Start();
            return cancelable;
        }

        private class AuthCheckCancelable : Cancelable
        {
            private Cancelable WrappedCancelable;
            private WebRequest WebRequest;

            private readonly WebRequestProcessor WebRequestProcessor;
            private readonly ValidAuthTokenChecker ValidAuthTokenChecker;

            public AuthCheckCancelable(WebRequest webRequest, WebRequestProcessor webRequestProcessor, ValidAuthTokenChecker validAuthTokenChecker)
            {
                WebRequest = webRequest;
                WebRequestProcessor = webRequestProcessor;
                ValidAuthTokenChecker = validAuthTokenChecker;
            }

            public void Start()
            {
                // The handler is queued with the checker, so the send happens only when the
                // checker calls back.
                ValidAuthTokenChecker.InvokeWhenReady(HandleAuthReady);
            }

            private void HandleAuthReady()
            {
                // A null request here means Cancel ran while waiting for auth, so the request is
                // dropped.
                if (WebRequest == null)
                    return;

                WrappedCancelable = WebRequestProcessor.Process(WebRequest);
            }

            public void Cancel()
            {
                WebRequest = null;
                
                // Before auth is ready there is no inner handle yet, and clearing WebRequest alone
                // stops the later send.
                if (WrappedCancelable != null)
                {
                    WrappedCancelable.Cancel();
                }
            }

            public bool IsRetrying
            {
                get
                {
                    return (WrappedCancelable != null && WrappedCancelable.IsRetrying);
                }
            }
        }

    }
}
