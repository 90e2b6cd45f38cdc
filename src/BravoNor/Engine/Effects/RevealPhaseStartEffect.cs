using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that the player's all owner's cards that are not yet revealed should be revealed
     *
     *  \ingroup effects
     */
    public class RevealPhaseStartEffect : NonBlockingEffect
    {
    }
}
