using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class FriendRemoveSignal : Signal<FriendRecord> { }

    public class FriendsFetchInvitesSignal : Signal { }

    public class FriendsFetchWithPresenceSubscribeSignal : Signal { }

    public class FriendNotificationsServiceSetupSignal : Signal { }

    /// <summary>
    /// Carries the persona id of the friend whose invitation the player answered.
    /// </summary>
    public class FriendPlayerAcceptInviteSignal : Signal<string> { }

    public class FriendPlayerDeclineInviteSignal : Signal<string> { }
}
