using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// A hero blocks with a superpower when its block meter is full; only a superblocker that is
    /// not already blocking can block.
    /// </summary>
    public class HeroBlockValidator
    {
        public virtual bool CanBlock(Entity entity)
        {
            return entity != null && entity.HasComponent<SuperBlocker>() && entity.HasComponent<SuperBlockHistory>()
                && !entity.HasComponent<Blocking>();
        }

        public virtual bool ShouldBlockDamage(SuperBlocker superblocker)
        {
            return superblocker.MeterValue >= superblocker.MeterMax;
        }
    }
}
