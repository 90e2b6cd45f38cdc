using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;

namespace BravoNor.Application
{
    /// <summary>
    /// Applies the music and effects volumes the player last chose in the settings screen.
    /// </summary>
    public class SetInitialVolumesFromLocalDataCommand : TimedCommand
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        protected override void OnExecute()
        {
            LocalData localData = LocalDataProvider.GetLocalData();
            MixManager.GetInstance().SetMusicVolume(localData.MusicVolume);
            MixManager.GetInstance().SetSFXVolume(localData.SfxVolume);
        }
    }
}
