/*
 * Records possible kills during damage. Any effect registers its source as a potential killer on
 * the target's LethalDamageList. Only a regular attack, one with no effect entity, also registers
 * the target as a potential victim on the source's LaneCombatHistory. Entities without the
 * relevant component are skipped.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems.Utilities
{
    public class KillerRecorder
    {
        [Inject]
        public EntityModel Entities { private get; set; }

        public void MarkPotentialKiller(Effect effect)
        {
            if (EffectIsRegularAttack(effect))
            {
                AddPotentialVictim(Entities.GetEntityById(effect.SourceId), effect.TargetId);
            }
            AddPotentialKiller(Entities.GetEntityById(effect.TargetId), effect.SourceId);
        }

        static bool EffectIsRegularAttack(Effect effect)
        {
            // An EffectEntityId of -1 marks damage that does not come from an effect entity.
            return -1 == effect.EffectEntityId;
        }

        /// <summary>
        /// Duplicates are added as given; nothing here filters them.
        /// </summary>
        public static void AddPotentialVictim(Entity killer, int targetId)
        {
            var combatHistory = killer.GetComponent<LaneCombatHistory>();
            if (combatHistory != null)
            {
                combatHistory.PotentialVictims.Add(targetId);
            }
        }

        public static void AddPotentialKiller(Entity victim, int murdererId)
        {
            var lethalDamageList = victim.GetComponent<LethalDamageList>();
            if (lethalDamageList != null)
            {
                lethalDamageList.PotentialKillers.Add(murdererId);
            }
        }
    }
}
