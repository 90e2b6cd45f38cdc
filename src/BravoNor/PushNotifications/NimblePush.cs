/*
 * Push notification bridge with a single Start call. It takes a user alias, a date of birth as a
 * double, sandbox and send flags, and delegates for registration success, connection error,
 * tracking success and in-app success.
 */
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using strange.extensions.command.impl;

namespace BravoNor.PushNotifications
{
    public interface NimblePush
	{
        void Start( string userAlias, double dateOfBirth, bool sandbox, bool sendNotifications, NimbleBridge_PushTNG.OnRegistrationSuccessDelegate registrationSuccessDelegate, NimbleBridge_PushTNG.OnConnectionErrorDelegate connectionErrorDelegate, NimbleBridge_PushTNG.OnTrackingSuccessDelegate trackingSuccessDelegate, NimbleBridge_PushTNG.OnGetInAppSuccessDelegate getInAppSuccessDelegate);
	}
}
