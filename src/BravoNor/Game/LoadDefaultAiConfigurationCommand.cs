/*
 * Loads the default AI configuration and game-state scoring assets from resources. It attaches
 * them to the objects that read them: the zombies faction's configuration and the injected scoring
 * values.
 */
using BravoNor.Engine;
using BravoNor.Core.AI;

namespace BravoNor.Game
{
    public class LoadDefaultAiConfigurationCommand : Application.TimedCommand
    {
        public const string AI_CONFIG_PATH = "AI/DefaultAiConfig";
        
        public const string AI_GAME_STATE_VALUES_PATH = "AI/DefaultAiGameStateScoringValues";

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public AiConfigurationFactory AiConfigurationFactory { private get; set; }

        [Inject]
        public AiGameStateScoringValues AiGameStateScoringValues { private get; set; }

        protected override void OnExecute()
        {
            // The factory's zombies configuration and the injected scoring values must be the
            // asset-backed types; the casts below throw InvalidCastException otherwise.
            AiConfigurationAsset aiConfigurationAsset = ResourceInstantiator.LoadResource<AiConfigurationAsset>(AI_CONFIG_PATH);
            ((AiConfigurationFromAsset)AiConfigurationFactory.GetAiConfigurationForFaction(FactionType.Zombies)).AiConfigurationAsset = aiConfigurationAsset;

            AiGameStateScoringValuesAsset aiGameStateScoringValuesAsset =
                ResourceInstantiator.LoadResource<AiGameStateScoringValuesAsset>(AI_GAME_STATE_VALUES_PATH);
            ((AiGameStateScoringValuesFromAsset)AiGameStateScoringValues).AiGameStateScoringValuesAsset = aiGameStateScoringValuesAsset;
        }
    }
}
