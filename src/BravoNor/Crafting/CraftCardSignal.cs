/*
 * Signal that hands one CraftCardRequest to its listeners on dispatch.
 */
using BravoNor.Core.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.Crafting
{
    public class CraftCardSignal : Signal<CraftCardRequest>
    {
    }
}
