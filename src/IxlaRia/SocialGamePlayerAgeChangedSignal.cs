/*
 * Parameterless signal that SocialInterfaceBinders maps to SocialGamePlayerAgeChangedCommand.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialGamePlayerAgeChangedSignal : Signal
    {
        
    }
}
