/*
 * Carries the event CopernicusSocialUserTracker builds once all three values are collected.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSocialUserSignal : Signal<CopernicusSocialUserEvent>
    {
	}
}
