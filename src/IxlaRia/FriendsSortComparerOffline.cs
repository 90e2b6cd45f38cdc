using UnityEngine;

namespace IxlaRia
{
    public class FriendsSortComparerOffline : SortComparerBase
    {
        public FriendsSortComparerOffline() : base()
        {
        }

        /// <summary>
        /// Order: non-anonymous friends first, then within each group friends with unread messages,
        /// then display name with culture-sensitive CompareTo. A null DisplayName on a throws.
        /// </summary>
        public override int Compare(FriendRecord a, FriendRecord b)
        {
            // Sort Facebook Friends ahead of Anonymous Friends; within the same kind, sort by unread messages and then by name
            if (!a.IsAnonymousFriend && !b.IsAnonymousFriend || a.IsAnonymousFriend && b.IsAnonymousFriend)
            {
                // If both elements have unread messages, or if neither have unread messages, sort by name alone
                if (a.HasUnreadMessages() && !b.HasUnreadMessages())
                {
                    return -1;
                }
                else if (!a.HasUnreadMessages() && b.HasUnreadMessages())
                {
                    return 1;
                }
                else
                {

                    // CompareTo sorts in natural order (A-Z)
                    return a.DisplayName.CompareTo(b.DisplayName);
                }
            }
            else if (!a.IsAnonymousFriend && b.IsAnonymousFriend)
            {
                // If only "a" is a Facebook Friend, move it to the front of the list
                return -1;
            }
            else if (a.IsAnonymousFriend && !b.IsAnonymousFriend)
            {
                // If only "b" is a Facebook Friend, move it to the front of the list
                return 1;
            }

            // Unreachable: the three branches above cover every combination of the two flags.
            return 1;
        }
    }
}
