/*
 * Effect type adding no fields or overrides to NonBlockingEffect.
 */
namespace BravoNor.Engine.Effects
{
    public class TurnIntoGravestoneEffect : NonBlockingEffect
    {
    }
}
