/*
 * Decides whether a tutorial triggers and supplies its trigger count, view path, tag, and seen
 * limit.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Tutorial
{
    public interface TutorialTrigger
    {
        bool ShouldTrigger();
        int GetTriggerCount();
        string GetTutorialViewPath();
        UserTag GetTutorialTag();
        TutorialSeenLimit GetSeenLimit();
    }
}
