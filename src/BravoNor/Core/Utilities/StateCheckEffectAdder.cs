using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Queues the checks of the board's state (who has died) as a group of their own.
    /// </summary>
    public class StateCheckEffectAdder
    {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EffectCollection Effects { private get; set; }

        public virtual void AddStateCheckEffects()
        {
            Effects.AddGroup(Instances.Acquire<CheckDeathEffect>());
        }

        public virtual void AddStateCheckEffectsAfterCurrentGroup()
        {
            Effects.AddAfterCurrentGroup(Instances.Acquire<CheckDeathEffect>());
        }
    }
}
