/*
 * Builds a RevealOneTimeEffectAnimation using the shared effect animation factory.
 */
namespace BravoNor.Game
{
    public interface RevealOneTimeEffectAnimationFactory
    {
        RevealOneTimeEffectAnimation CreateAnimation(EffectAnimationFactory factory);
    }
}
