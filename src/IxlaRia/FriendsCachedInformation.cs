using System.Collections.Generic;

namespace IxlaRia
{
    /// <remarks>
    /// Cached information associated with a friend.
    /// This is not cloud-persistent information, so it's cached in the client.
    /// </remarks>
    public class FriendCachedInformation
    {
        /// <summary>
        /// Not cloud-persistent; lost when the client cache is cleared.
        /// </summary>
        public bool IsCoppaCompliant;

        public FriendCachedInformation(bool isCoppaCompliant)
        {
            IsCoppaCompliant = isCoppaCompliant;
        }
    }

    /// <remarks>
    /// Container for cached information, indexed by persona id.
    /// </remarks>
    public class FriendsCachedInformation
    {
        /// <summary>
        /// a map containing persona id -> cached information associated with the persona.
        /// </summary>
        public Dictionary<string, FriendCachedInformation> InfoMap;

        public FriendsCachedInformation()
        {
            // Keys are persona ids; adding a duplicate id with Add throws, assigning by index
            // replaces.
            InfoMap = new Dictionary<string, FriendCachedInformation>();
        }
    }
}
