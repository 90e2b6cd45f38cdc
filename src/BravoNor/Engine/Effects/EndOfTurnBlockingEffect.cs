namespace BravoNor.Engine.Effects
{
    /*  A blocking effect that is only used by the server as a tick tock mechanism between the client and the server to
     *  process the end of turn logic sequentially. It is immediately sent back to the server as its response.
     *
     *  \ingroup effects
     */
    public class EndOfTurnBlockingEffect : BlockingEffect
    {
    }
}
