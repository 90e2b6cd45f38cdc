using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  An effect that represents the exile of a target card, or the creation of some new card. This will cause the
     *  destruction of destination card DestroyedRecord for each matching card in the game. The amount parameter will
     *  represent the deck to push new cards to.
     *
     *  Destroy is not in-and-of-itself a specific trigger, and may 'destroy' a card without triggering a discard effect.
     *  This matters for abilities like 'death will push our zombie to its controllers deck'.
     *
     *  \ingroup effects
     */
    public class DestroyCardEffect : NonBlockingEffect
    {
    }
}
