/*
 * Its payload type matches the Response injected into SocialNetworkConnectionGateCommand.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialNetworkConnectionGateSignal : Signal<SocialNetworkConnectionGateResponse>
    {
    }
}
