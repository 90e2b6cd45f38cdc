/*
 * Flags each DamageEffect aimed at a player with whether the damage would bring that player's
 * health to zero or below. Non-player or missing targets leave the flag untouched.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
    public class HeroWillDieSystem : EffectSystem
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<DamageEffect>(ProcessEffect);
        }

        public void ProcessEffect(DamageEffect effect)
        {
            Entity target = EntityModel.GetEntityById(effect.TargetId);

            if (target != null && target.HasComponent<Player>())
            {
                Health health = target.GetComponent<Health>();
                // Example: health 5 with 5 damage gives 0, so the flag is true; health 5 with 4
                // damage gives false.
                effect.WillKillHero = health.CalculateHealth() - effect.DamageAmount <= 0;
            }
        }
    }
}
