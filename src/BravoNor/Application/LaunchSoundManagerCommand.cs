using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Application
{
    /// <summary>
    /// Creates the sound manager with its bank and music managers, kept across scenes, and binds it
    /// as the sound manager for every context. A root that bound one already keeps its own.
    /// </summary>
    public class LaunchSoundManagerCommand : TimedCommand
    {
        [Inject]
        public IInjectionBinder InjectionBinder { private get; set; }

        protected override void OnExecute()
        {
            if (InjectionBinder.GetBinding<SoundManagerInterface>() != null)
            {
                return;
            }

            SoundManager soundManager = SoundManager.GetInstance();
            if (soundManager == null)
            {
                GameObject soundObject = new GameObject("SoundManager");
                Object.DontDestroyOnLoad(soundObject);
                soundObject.AddComponent<SoundBankManager>();
                soundObject.AddComponent<MusicManager>();
                soundManager = soundObject.AddComponent<SoundManager>();
            }

            InjectionBinder.Bind<SoundManagerInterface>().ToValue(soundManager).CrossContext();
        }
    }
}
