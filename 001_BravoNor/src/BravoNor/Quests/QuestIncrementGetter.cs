using BravoNor.Engine;
using BravoNor.Engine.Effects.QuestIncrementers;

namespace BravoNor.Quests
{
    public interface QuestIncrementGetter
    {
        int GetIncrement( Effect effect );
    }
}
