/*
 * Decides which fighters can be hit. One static query is shared by every instance: health not zero
 * and no MarkedForDeath component. It is used to test single fighters and to pick a single-target
 * attack's victim. Both the fighter ids and the opponent player id it returns are entity ids used
 * as damage targets.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
    public class TargetableFighterChecker
    {
        static readonly EntityQuery AttackableFighterQuery = CreateAttackableFighterQuery();

        [Inject]
        public EntityQueryContext DefaultContext { private get; set; }

        [Inject]
        public EntityModel Model { private get; set; }

        static EntityQuery CreateAttackableFighterQuery()
        {
            var allQuery = new CompositeAllQuery();
            allQuery.AddQuery(
	            new NotQuery
	            {
		            Query = new ZeroHealthQuery(),
	            }
	        );
            allQuery.AddQuery(new LacksComponentQuery(typeof(MarkedForDeath)));

            return allQuery;
        }

        public int GetFirstAttackableOpponent(LaneCombatData combatData)
        {
            // -1 means the opponent has no front fighter in this lane, so the player is hit.
            int firstFighter = combatData.Lane.GetFrontFighterForPlayer(combatData.OpponentPlayerId);
            if (-1 == firstFighter)
            {
                return combatData.OpponentPlayerId;
            }

            // A front fighter that is not attackable sends the hit to the player rather than to
            // the next fighter in line.
            if (IsAttackableFighter(firstFighter) == false) 
            {
                return combatData.OpponentPlayerId;
            }

            return firstFighter;
        }

        public bool IsAttackableFighter(int entityId)
        {
            Entity entity = Model.GetEntityById(entityId);
            return AttackableFighterQuery.Matches(entity, DefaultContext);
        }
    }
}
