/*
 * Broadcasts PresenceStatusString to the presence service and reports Success when the callback
 * says the service is connected, Fail otherwise. If Nexus is not ready yet, the broadcast waits
 * until NimbleNexusReadySignal next fires.
 */
using IxlaRia;
using strange.extensions.injector.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Command to Broadcast our presence to Nimble's presence service
    /// </summary>
    public class NimblePresenceServiceBroadcastCommand : NimbleCommand
    {
        [Inject]
        public string PresenceStatusString { private get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        [Inject]
        public NimbleNexusReadySignal NimbleNexusReadySignal { private get; set; }

        /// <summary>
        /// Broadcast a status to the presence service
        /// </summary>
        public override void Execute()
        {
            if (IxlaRiaWrapper.NimbleNexus.IsReady)
            {
                BroadcastPresence();
            }
            else
            {
                // AddOnce drops the listener after one dispatch, so the broadcast happens once
                // even if Nexus becomes ready again later.
                NimbleNexusReadySignal.AddOnce(BroadcastPresence);
            }
        }

        private void BroadcastPresence()
        {
            IxlaRiaWrapper.NimblePresence.BroadcastStatus(PresenceStatusString, OnBroadcastPresence);
        }

        /// <summary>
        /// The connected flag is the only result used; any unconnected callback reports Fail.
        /// </summary>
        private void OnBroadcastPresence(bool isConnected)
        {
            if (isConnected)
            {
                NimbleCommandDelegate(NimbleCommandStatus.Success);
            }
            else
            {
                NimbleCommandDelegate(NimbleCommandStatus.Fail);
            }
        }
    }
}
