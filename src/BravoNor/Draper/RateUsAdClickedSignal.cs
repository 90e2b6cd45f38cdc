/*
 * Payload-free signal dispatched by HeroesNativeAdProviderActionDelegatee when a "Rate" ad action
 * needs handling.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Draper
{
    public class RateUsAdClickedSignal : Signal
    {
        
    }
}
