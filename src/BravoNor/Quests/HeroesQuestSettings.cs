/*
 * Holds the quest settings: an on/off switch with its setter, a maximum count of active quests, a
 * test override for the reminder delay, and the active local linear progression with its setter.
 */
using BravoNor.Game;

namespace BravoNor.Quests
{
    public interface HeroesQuestSettings
    {
        bool IsQuestsEnabled();
        void SetQuestsEnabled(bool isQuestsEnabled);
        
        int GetMaxActiveQuests();
        int GetTestOverrideReminderDelay();
        
        void SetActiveLocalQuestProgression(LinearQuestProgression progressionData);
        LinearQuestProgression GetActiveLocalQuestProgression();
    }
}
