using BravoNor.Application;
using BravoNor.Game;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace BravoNor.Audio
{
    /// <summary>
    /// Binds the sound bank handle factory and hands generic sound events to the sound manager;
    /// their signal is shared with the other contexts, whose views send them too. The sound
    /// manager itself is bound by LaunchSoundManagerCommand once it exists.
    /// </summary>
    public class AudioBinder : MvcsContextBinder
    {
        public AudioBinder() { }

        public static AudioBinder GetInstance()
        {
            return new AudioBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<SoundBankHandleFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<GenericSoundSignal>().ToSingleton().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<GenericSoundSignal>().To<GenericSoundEventCommand>();
        }
    }
}
