/*
 * Builds the effect animation for an environment reveal from a RevealEnvironmentParameters value.
 */
namespace BravoNor.Game
{
    public interface RevealEnvironmentEffectAnimationFactory
    {
        EffectAnimation CreateAnimation(EffectAnimationFactory factory, RevealEnvironmentParameters parameters);
    }
}
