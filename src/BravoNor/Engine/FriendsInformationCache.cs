/*
 * Holds friend information keyed by string; the dictionary is null until it is assigned.
 */
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class FriendsInformationCache {
        public Dictionary<string, FriendInformation> FriendInfo;
    }
}
