/*
 * Parameterless signal that SocialInterfaceBinders binds to SocialStartIdentityFlowOfflineCommand.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialStartIdentityFlowOfflineSignal : Signal
    {
    }
}
