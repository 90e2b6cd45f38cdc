/*
 * Marks constraint data that converts itself into an entity query.
 */
using BravoNor.Engine;

namespace BravoNor.Quests.QuestConstraints
{
    public interface EntityQueryConstraintData : QuestConstraintData
    {
        EntityQuery ToEntityQuery();
    }
}
