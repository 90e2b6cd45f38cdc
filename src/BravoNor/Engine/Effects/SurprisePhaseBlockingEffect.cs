/*
 * Blocking effect type with no fields or overrides of its own.
 */
namespace BravoNor.Engine.Effects
{
    public class SurprisePhaseBlockingEffect : BlockingEffect
    {
    }
}
