/*
 * Carries the SocialStartConfig that SocialStartCommand switches on.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialStartSignal : Signal<SocialStartConfig>
    {
    }
}
