/*
 * Works out a card's attack value. If the card's AttackOverride component passes the
 * grantable-ability check, StatOverrideProvider picks the stat to read and the result is flagged
 * as overridden. Otherwise the plain Attack stat is read and left unflagged. In both cases the
 * number comes from the injected StatCalculator.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Core.Utilities;

namespace BravoNor.Core.Systems.Utilities
{
    public class AttackValueProvider
    {
        [Inject]
        public StatCalculator Calculator { private get; set; }

        public AttackData GetAttackDataForCard(Entity cardEntity)
        {
            var statOverride = cardEntity.GetComponent<AttackOverride>();
            // The component itself, which may be null, is what gets checked here, not the card
            // entity.
            if (EntityUtils.HasGrantableAbility<AttackOverride>(statOverride))
            {
                return CreateAttackData(cardEntity, statOverride);
            }

            return CreateAttackData(cardEntity, CardStat.Attack, false);
        }

        AttackData CreateAttackData(Entity cardEntity, GrantableAbility statOverride)
        {
            // The override decides which stat is read, so the damage can come from a stat other
            // than Attack.
            CardStat stat = StatOverrideProvider.GetStatToUse(statOverride);
            return CreateAttackData(cardEntity, stat, true);
        }

        AttackData CreateAttackData(Entity entity, CardStat statToUse, bool isOverriden)
        {
            return new AttackData(Calculator.GetStatValue(statToUse, entity), isOverriden);
        }
    }
}
