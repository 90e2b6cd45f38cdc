/*
 * Carries one currency event; Ea2GameCurrencyEventReporter dispatches gem events through it.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusGameCurrencyEventSignal : Signal<CopernicusGameCurrencyEvent>
    {
    }
}
