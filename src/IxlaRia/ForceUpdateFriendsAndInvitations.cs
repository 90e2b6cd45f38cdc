/*
 * Parameterless signal: dispatching it passes no data to its listeners.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class ForceUpdateFriendsAndInvitations : Signal {}
}
