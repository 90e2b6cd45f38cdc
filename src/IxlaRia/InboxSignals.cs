/*
 * Declares two strange signal types that carry no payload.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class InboxNotificationsConnectedSignal : strange.extensions.signal.impl.Signal
	{
	}

	public class RetrySetupInboxNotificationsSignal : strange.extensions.signal.impl.Signal
	{
	}
}
