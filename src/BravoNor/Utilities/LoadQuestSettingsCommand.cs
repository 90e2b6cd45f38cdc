/*
 * A timed command that loads the local linear quest progression resource from a fixed path and
 * makes it the active local progression in HeroesQuestSettings, passing on whatever LoadResource
 * returns.
 */
using BravoNor.Application;
using BravoNor.Quests;
using BravoNor.Game;

namespace BravoNor.Utilities
{
    public class LoadQuestSettingsCommand : TimedCommand
    {
        [Inject] public HeroesQuestSettings HeroesQuestSettings { private get; set; }
        [Inject] public ResourceLoader ResourceLoader { private get; set; }

        public const string QUEST_SETTINGS_PATH = "Quests/LocalQuestProgression";

        protected override void OnExecute()
        {
            LinearQuestProgression localQuestProgression = ResourceLoader.LoadResource<LinearQuestProgression>(QUEST_SETTINGS_PATH);
            HeroesQuestSettings.SetActiveLocalQuestProgression(localQuestProgression);
        }
    }
}
