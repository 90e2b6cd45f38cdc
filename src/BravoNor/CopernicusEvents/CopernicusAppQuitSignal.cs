/*
 * A parameterless StrangeIoC signal; listeners receive no data when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusAppQuitSignal : Signal
    {
    }
}
