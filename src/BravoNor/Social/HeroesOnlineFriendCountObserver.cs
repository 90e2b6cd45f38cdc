/*
 * Keeps listeners told how many friends are online. The constructor subscribes one handler to
 * three social signals: a friend came online, a friend went offline, and a friend invite was
 * accepted. Each firing recounts the whole friends list and dispatches the new total on
 * OnOnlineFriendsCountChangedSignal. No running total is kept, so every count is fresh, and the
 * signal argument is ignored.
 */
using IxlaRia;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class HeroesOnlineFriendCountObserver
    {
        private readonly HeroesIxlaRiaInterface IxlaRiaInterface;

        public Signal<int> OnOnlineFriendsCountChangedSignal = new Signal<int>();

        public HeroesOnlineFriendCountObserver(HeroesIxlaRiaInterface ixlaRiaInterface)
        {
            IxlaRiaInterface = ixlaRiaInterface;

            IxlaRiaInterface.GetSignal<FriendCameOnlineSignal>().AddListener(OnFriendCountChanged);
            IxlaRiaInterface.GetSignal<FriendWentOfflineSignal>().AddListener(OnFriendCountChanged);
            IxlaRiaInterface.GetSignal<FriendInviteAcceptedNotificationSignal>().AddListener(OnFriendCountChanged);
        }

        public int GetNumberOfFriendsOnline()
        {
            var count = 0;
            var friends = IxlaRiaInterface.GetFriends();
            foreach (var friend in friends)
            {
                if (friend.PresenceStatus.IsOnline) count++;
            }
            return count;
        }

        private void OnFriendCountChanged(object eventArg)
        {
            var numberOfFriendsOnline = GetNumberOfFriendsOnline();
            OnOnlineFriendsCountChangedSignal.Dispatch(numberOfFriendsOnline);
        }
    }
}
