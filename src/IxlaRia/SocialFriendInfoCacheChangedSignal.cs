/*
 * Signal carrying a string and a FriendCachedInformation to its listeners.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialFriendInfoCacheChangedSignal : Signal<string, FriendCachedInformation>
    {
    }
}
