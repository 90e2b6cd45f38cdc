/*
 * Carries the throttle key whose override was set or cleared.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class ThrottleValueChangedSignal : Signal<string>
    {
    }
}
