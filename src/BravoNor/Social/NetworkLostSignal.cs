/*
 * Dispatched by the network monitor when the connection is lost; it is bound to
 * SocialHandleNetworkLostCommand.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class NetworkLostSignal : Signal {}
}
