/*
 * Declares a signal whose payload is a TopHudConfig.
 */
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class ApplyTopHudConfigSignal : Signal<TopHudConfig>
    {
    }
}
