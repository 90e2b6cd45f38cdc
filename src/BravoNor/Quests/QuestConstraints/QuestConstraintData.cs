/*
 * Base for the constraint data types here; it exposes only a name.
 */
namespace BravoNor.Quests.QuestConstraints
{
    public interface QuestConstraintData
    {
        string GetName();
    }
}
