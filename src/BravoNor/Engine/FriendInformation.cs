namespace BravoNor.Engine {
    /// <summary>
    /// Per-friend data; the flag's meaning is given in the comment below.
    /// </summary>
    public class FriendInformation {

        // If this is true, then this friend *is* coppa compliant, thus we cannot filter their information.
        // If this is false, they're not, which means we either got the information from an already filtered source,
        // or that we could not determine what their coppa compliant state is.
        public bool IsCoppaCompliant;
    }
}
