/*
 * Declares the signal types that announce screen flow events. Each one is an empty subclass of a
 * Strange signal, so its payload is fixed by the generic argument and injection can tell the
 * signals apart by type.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// ScreenTransition has fields with this name and the next one's, but those are plain
    /// Signal&lt;ScreenRequest&gt; instances, not these types.
    /// </summary>
    public class StartedTransitionToScreenSignal : Signal<ScreenRequest>
    {
    }

    public class ReadyToShowScreenSignal : Signal<ScreenRequest>
    {
    }

    public class ShowWhateverIsAfterTheSplashScreenSignal : Signal
    {
    }

    public class ZombieHqUnlockSequenceStartSignal : Signal
    {
    }

    public class LandingScreenStoreTutorialStartSignal : Signal
    {
    }

    public class ZombieHqUnlockSequenceShownSignal : Signal
    {
    }

    public class ShowPlantHeadQuartersSignal : Signal
    {
    }

    public class ShowPlantNarrativeMomentSignal : Signal
    {
    }

    public class ShowZombieHeadQuartersSignal : Signal
    {
    }

    public class HeadQuartersViewLoadedSignal : Signal
    {
    }

    public class YouWonLostScreenDismissedSignal : Signal
    {
    }

    public class CardRewardingCompleteSignal : Signal
    {
    }

    public class PlayNextBattleSignal : Signal
    {
    }

    public class PlayPveBattleAgainSignal : Signal
    {
    }

    public class ShowVersusScreenAndEnterGameSignal : Signal
    {
    }

    public class SetupVersusScreenSignal : Signal
    {
    }

    public class NodeSelectedForPlaySignal : Signal
    {
    }

    /// <summary>
    /// Carries a string payload; TryPurchaseSignal below carries a PurchaseRequest.
    /// </summary>
    public class ShowCheatPurchaseFlowSelectorSignal : Signal<string>
    {
    }

    public class TryPurchaseSignal : Signal<BravoNor.Purchasing.PurchaseRequest>
    {
    }

    public class StarRewardsScreenVisible : Signal
    {
    }

    public class ShowQuestScreenSignal : Signal
    {
    }
}
