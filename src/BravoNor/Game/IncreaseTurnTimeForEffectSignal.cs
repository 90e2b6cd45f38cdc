/*
 * Signal with no payload; it is identified only by its own type.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class IncreaseTurnTimeForEffectSignal : Signal
    {

    }
}
