/*
 * How long an effect lasts; Permanent is the zero default, then EndOfTurn and NextFighter.
 */
namespace BravoNor.Engine.Effects
{
    public enum EffectDuration
    {
        Permanent,
        EndOfTurn,
        NextFighter
    }
}
