/*
 * Carries the PvP or PvE payload that EndCopernicusGameplayTrackingIfDoneCommand dispatches.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusGameplayEventSignal : Signal<IGameplayTrackerPayload>
    {
    }
}
