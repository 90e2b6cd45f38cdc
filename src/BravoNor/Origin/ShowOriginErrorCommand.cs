/*
 * Runs for each OriginErrorSignal dispatch, which supplies the error text and dismiss action. It
 * shows a generic error dialog with that text and action, then logs the text on the ORIGIN
 * channel.
 */
using System;
using BravoNor.Common;
using strange.extensions.command.impl;
using BravoNor.Engine;
using strange.extensions.signal.impl;

namespace BravoNor.Origin
{
    public class ShowOriginErrorCommand : Command
    {
        [Inject]
        public string OriginError { get; set; }

        [Inject]
        public Action OnRetry { get; set; }

        [Inject]
        public ShowGenericErrorMessageBoxSignal ShowGenericErrorMessage { get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { get; set; }

        public override void Execute()
        {
            // The dispatched action may be null, so a no-op is substituted and the dialog always
            // gets a callable dismiss handler.
            if (OnRetry == null)
            {
                OnRetry = () => { }; //null object
            }

            ShowGenericErrorMessage.Dispatch(new GenericErrorMessageBoxParameters
                {
                    AutomationId = "OriginError",
                    MessageText = OriginError,
                    OnDialogDismissed = OnRetry
                });

            ChannelLogger.LogDebug("ORIGIN", OriginError);
        }
    }
}
