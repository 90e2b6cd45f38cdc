using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Takes off a sun counter the modifiers the matcher names (those whose time is up).
    /// </summary>
    public class SunCountBuffRemover
    {
        [Inject]
        public InstanceManager Instances { private get; set; }

        public virtual void RemoveBuffs(Entity entity, IntModifierMatcher matcher)
        {
            var sunCounter = entity.GetComponent<SunCounter>();
            if (sunCounter == null)
            {
                return;
            }
            var expired = sunCounter.Amount.FindExpiredModifiers(matcher, Instances);
            sunCounter.Amount.RemoveModifiers(expired, Instances);
            Instances.Return(expired);
        }
    }
}
