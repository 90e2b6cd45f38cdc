/*
 * A parameterless signal that PlayerNameSanitizer dispatches after storing a validated opponent
 * name.
 */
using strange.extensions.signal.impl;
namespace BravoNor.Game
{
    public class OpponentNameUpdatedSignal : Signal
    {
    }
}
