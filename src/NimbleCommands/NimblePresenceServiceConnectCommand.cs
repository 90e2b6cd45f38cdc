/*
 * Connects to the presence service and reports Success or FailNotConnected from the callback's
 * connected flag.
 */
using strange.extensions.injector.impl;
using IxlaRia;

namespace NimbleCommands
{
    /// <summary>
    /// Command to connect to Nimble presence service
    /// </summary>
    public class NimblePresenceServiceConnectCommand : NimbleCommand
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        /// <summary>
        /// Connect to the presence service
        /// </summary>
        public override void Execute()
        {
            // Retain keeps the command alive across the asynchronous connect; the callback calls
            // Release after reporting the result.
            Retain();
            IxlaRiaWrapper.NimblePresence.ConnectToPresenceService(OnPresenceServiceConnected);
        }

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
            // Release comes after the delegate, so the status is reported before the command is
            // released.
            Release();
        }
    }
}
