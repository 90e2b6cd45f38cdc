/*
 * Exposes a single read-only CardView from the game namespace.
 */
using BravoNor.Game;

namespace BravoNor.Common
{
    public interface CardViewProvider
    {
        CardView CardView { get; }
    }
}
