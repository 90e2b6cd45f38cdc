/*
 * Declares a single lookup that maps an Effect to an integer increment.
 */
using BravoNor.Engine;

namespace BravoNor.Quests
{
    public interface QuestIncrementGetter
    {
        int GetIncrement( Effect effect );
    }
}
