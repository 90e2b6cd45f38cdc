namespace BravoNor.Engine.Effects
{
    /*  Indicates to the client that its OK to start simulating cards, as all cards in the game now exist
     *
     *  All other effects that are NonBlock until this point are unique to the CardsRevealed (or cards existing)
     *
     *  \ingroup effects
     */
    public class RevealEffect : NonBlockingEffect
    {
    }
}
