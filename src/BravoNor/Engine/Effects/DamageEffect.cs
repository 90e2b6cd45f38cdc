using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Engine.Effects
{
    /*  An effect that causes a specific amount of damage to any entity that 'takes' damage that matches the affects query.
     *
     *  This is a composite damage strategy, which means different **MatchingQuery** types are responsible for behaving
     *  differently when the card takes the damage. For example, a card that is in the graveyard doesn't have health,
     *  and therefore will be immediately discarded when the damage is taken. A card would have its health subtracted
     *  from the amount of damage.
     *
     *  This does not cause an **HealthComponent** to exist on any card that doesn't have one, which means a card
     *  invulnerable to damage (such as a card that has an ability that gives it invulnerability from tricks), or a
     *  card in a location that doesn't do damage (like the graveyard).
     *
     *  \ingroup effects
     */
    public class DamageEffect : NonBlockingEffect
    {
        /// <summary>
        /// Stored in Data under EffectValue.DamageAmount instead of a field. Reading it before any
        /// set gives 0.
        /// </summary>
        public int DamageAmount
        {
            get { return Data.GetValue(EffectValue.DamageAmount, 0); }
            set { Data.SetValue(EffectValue.DamageAmount, value); }
        }
        
        public int LaneId = -1;
        /// <summary>
        /// Starts true, and the pool reset restores true, so a reused effect shows particles unless
        /// told otherwise.
        /// </summary>
        public bool ShowParticleEffect = true;
        public bool WillKillHero;
        public readonly EffectTagCollection Tags = new EffectTagCollection();

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            // Every field goes back to its initial value, including LaneId -1 and
            // ShowParticleEffect true.
            this.DamageAmount = 0;
            this.LaneId = -1;
            this.ShowParticleEffect = true;
            this.WillKillHero = false;
            // Tags is readonly, so it is emptied in place rather than replaced.
            this.Tags.Clear();
            
            base.HandleReturnToPool(instanceManager);
        }
        
        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            var damageEffect = (DamageEffect) source;
            this.DamageAmount = damageEffect.DamageAmount;
            this.LaneId = damageEffect.LaneId;
            this.ShowParticleEffect = damageEffect.ShowParticleEffect;
            this.WillKillHero = damageEffect.WillKillHero;
            // Cleared before AddRange so tags already on this instance are dropped. Source tags A
            // and B leave exactly A and B here, in this instance's own list.
            this.Tags.Clear();
            this.Tags.AddRange(damageEffect.Tags);
            
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
