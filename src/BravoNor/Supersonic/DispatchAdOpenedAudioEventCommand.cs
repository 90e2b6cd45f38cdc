/*
 * Plays the video-ad-opened UI sound event through the injected sound manager, passing null as the
 * second argument.
 */
using BravoNor.Application;

namespace BravoNor.Supersonic
{
	public class DispatchAdOpenedAudioEventCommand : HeroesCommand
	{
		[Inject]
		public SoundManagerInterface SoundManager { private get; set; }

		public override void Execute()
		{
			SoundManager.GenericSoundEvent("Play_UI_VideoAdOpenedSignal", null);
		}
	}
}
