/*
 * Fills GameConfig.GamePaceConfig once: if a pace config is already there, the command does
 * nothing; otherwise it loads the config asset and deserializes it in place.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public class ReadGamePaceConfigCommand : TimedCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public ResourceLoader Loader { private get; set; }

        protected override void OnExecute()
        {
            // This skips reloading, so an existing config, including one set before the command
            // ran, is kept.
            if (GameConfig.GamePaceConfig != null)
            {
                return;
            }

            GameConfig.GamePaceConfig = GetAnimationDelayConfigData();
            // Deserialize runs on the object that was just assigned, so the config is only stored
            // after loading has finished.
            GameConfig.GamePaceConfig.Deserialize();
        }

        protected virtual GamePaceConfig GetAnimationDelayConfigData()
        {
            return Loader.LoadResource<ScriptableObjectGamePaceConfig>("Pacing/GamePaceConfig");
        }
    }
}
