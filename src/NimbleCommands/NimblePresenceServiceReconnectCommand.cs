/*
 * Asks the presence service to reconnect and reports Success when the callback's flag says
 * connected, otherwise FailNotConnected.
 */
using strange.extensions.injector.impl;
using IxlaRia;

namespace NimbleCommands
{
    /// <summary>
    /// Command to reconnect to Nimble presence service
    /// </summary>
    public class NimblePresenceServiceReconnectCommand : NimbleCommand
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        /// <summary>
        /// Reconnect to the presence service
        /// </summary>
        public override void Execute()
        {
            // Execute itself reports nothing; the result arrives only through
            // OnPresenceServiceConnected.
            IxlaRiaWrapper.NimblePresence.ReconnectToPresenceService(OnPresenceServiceConnected);
        }

        /// <summary>
        /// Maps the connected flag the same way as the connect command's callback.
        /// </summary>
        private void OnPresenceServiceConnected(bool isConnected)
        {
            if (isConnected)
            {
                NimbleCommandDelegate(NimbleCommandStatus.Success);
            }
            else
            {
                NimbleCommandDelegate(NimbleCommandStatus.FailNotConnected);
            }
        }
    }
}
