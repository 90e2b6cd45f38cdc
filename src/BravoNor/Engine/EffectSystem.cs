/*
 * A system that registers its effect handlers on a given EffectRouter.
 */
namespace BravoNor.Engine
{
    public interface EffectSystem
    {
        void RegisterEffectHandlers(EffectRouter router);
    }
}
