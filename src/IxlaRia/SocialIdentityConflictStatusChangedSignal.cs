/*
 * Signal with one bool payload, forwarded by IxlaRiaClientDispatcher.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialIdentityConflictStatusChangedSignal : Signal<bool>
    {
    }
}
