/*
 * Tests entities against a query context and takes in constraint data through
 * HandleConstraintData.
 */
using BravoNor.Engine;

namespace BravoNor.Quests.QuestConstraints
{
    public interface EntityConstraintEvaluator
    {
        bool EntityMatches( Entity entity, EntityQueryContext context );
        void HandleConstraintData( QuestConstraintData data );
    }
}
