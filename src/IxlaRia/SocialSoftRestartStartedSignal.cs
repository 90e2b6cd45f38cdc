/*
 * Parameterless signal that SocialInterfaceBinders binds to SocialSoftRestartStartedCommand.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialSoftRestartStartedSignal : Signal
    {
        
    }
}
