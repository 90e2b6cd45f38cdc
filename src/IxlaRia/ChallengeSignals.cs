using System;
using NimbleCommands;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class OnChallengeStatusChangedSignal : Signal<ChallengeState> { }

    public class OnChallengeMessageRecievedSignal : Signal<NimbleServiceChallengeService.ChallengeEvent> { }

    /// <summary>
    /// Both players accepted; the local side commits its selection before play starts.
    /// </summary>
    public class ChallengeGetReadyForPlaySignal : Signal<ChallengeState> { }

    public class ChallengeReadyForPlaySignal : Signal<ChallengeState> { }

    public class ChallengeAcceptSignal : Signal<NimbleCommandDelegate> { }

    public class ChallengeDeclineSignal : Signal<NimbleCommandDelegate> { }

    public class ChallengeInviteSignal : Signal<string, NimbleCommandDelegate> { }

    public class ChallengeScreenVisibleSignal : Signal { }

    public class ChallengeShowScreenSignal : Signal<FriendRecord> { }

    public class ChallengeShowOpponentIncompatibleToastSignal : Signal<FriendRecord> { }

    /// <summary>
    /// Asks whether a challenge with the friend may be prepared; the answer goes to the callback.
    /// </summary>
    public class ChallengeOpponentCompatibilityTestSignal : Signal<FriendRecord, Action<bool>> { }
}

namespace IxlaRia
{
    public class ChallengeAutoDeclineSignal : Signal<string> { }

    public class ChallengeSetLocalMetadataSignal : Signal<string> { }

    public class ChallengeClearSignal : Signal { }

    /// <summary>
    /// Carries the persona id of the friend whose challenge just arrived.
    /// </summary>
    public class ChallengeOnInviteReceivedSignal : Signal<string> { }

    public class ChallengeShowToastSignal : Signal<FriendRecord> { }
}
