/*
 * Declares two signals: one carrying a TopHudConfig and one with no payload.
 */
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class OverrideTopHudConfigSignal : Signal<TopHudConfig>
    { }

    public class RemoveOverrideTopHudConfigSignal : Signal
    { }
}
