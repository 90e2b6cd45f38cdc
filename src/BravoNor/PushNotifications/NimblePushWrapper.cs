/*
 * Implements NimblePush by forwarding to a NimbleBridge_PushTNG component fetched once at
 * construction. When notifications are off, it still starts the bridge, but through StartDisabled
 * with the OPT_OUT reason. The alias, birth date, sandbox flag and all four callbacks are passed
 * unchanged. StartDisabled takes the reason before the sandbox flag, so the argument order differs
 * between the two calls.
 */
using BravoNor.Common;

namespace BravoNor.PushNotifications
{
    public class NimblePushWrapper : NimblePush
    {
        private readonly NimbleBridge_PushTNG NimbleBridgePushTng;

        public NimblePushWrapper()
        {
            // Fetched once and reused for every Start call.
            this.NimbleBridgePushTng = NimbleBridge_PushTNG.GetComponent();
        }

        public void Start(string userAlias, double dateOfBirth, bool sandbox, bool sendNotifications,
            NimbleBridge_PushTNG.OnRegistrationSuccessDelegate registrationSuccessDelegate,
            NimbleBridge_PushTNG.OnConnectionErrorDelegate connectionErrorDelegate,
            NimbleBridge_PushTNG.OnTrackingSuccessDelegate trackingSuccessDelegate,
            NimbleBridge_PushTNG.OnGetInAppSuccessDelegate getInAppSuccessDelegate)
        {
            if (sendNotifications)
            {
                this.NimbleBridgePushTng.Start(userAlias, dateOfBirth, sandbox,
                    registrationSuccessDelegate, connectionErrorDelegate,
                    trackingSuccessDelegate, getInAppSuccessDelegate);
            }
            else
            {
                this.NimbleBridgePushTng.StartDisabled(userAlias, dateOfBirth,
                    NimbleBridge_PushTNG.DisabledReason.OPT_OUT, sandbox,
                    registrationSuccessDelegate, connectionErrorDelegate,
                    trackingSuccessDelegate, getInAppSuccessDelegate);
            }
        }
    }
}
