/*
 * A parameterless signal type; its listeners receive no payload.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class OnlineRequiredForSocialFeaturesSignal : Signal
    {
    }
}
