/*
 * Non-blocking effect type that defines nothing of its own.
 */
namespace BravoNor.Engine.Effects
{
    public class UnslowEffect : NonBlockingEffect
    {
    }
}
