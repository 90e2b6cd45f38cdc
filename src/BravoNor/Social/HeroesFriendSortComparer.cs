/*
 * Orders friends with unread messages first, then by rank from highest to lowest when a rank
 * service is set, then by display name in the current culture.
 */
namespace BravoNor.Social
{
    using System;
    using IxlaRia;

    public class HeroesFriendSortComparer : SortComparerBase
    {
        [NonSerialized]
        public IFriendsRankService IFriendsRankService;
        
        public override int Compare(FriendRecord a, FriendRecord b)
        {
            if(a.HasUnreadMessages() && !b.HasUnreadMessages())
                return -1;
            
            if(b.HasUnreadMessages() && !a.HasUnreadMessages())
                return 1;

            if(IFriendsRankService != null)
            {
                int aRank = IFriendsRankService.GetRank(a.PersonaId);
                int bRank = IFriendsRankService.GetRank(b.PersonaId);

                if(aRank != bRank)
                {
                    // The reversed comparison puts higher ranks first: for ranks 5 and 3,
                    // 3.CompareTo(5) is -1, so a comes first.
                    return bRank.CompareTo(aRank);
                }
            }

            return String.Compare(a.DisplayName, b.DisplayName, StringComparison.CurrentCulture);
        }
    }
}
