/*
 * Plays the video-ad-ended UI sound event through the injected sound manager, passing null as the
 * second argument.
 */
using BravoNor.Application;

namespace BravoNor.Supersonic
{
	public class DispatchAdEndedAudioEventCommand : HeroesCommand
	{
		[Inject]
		public SoundManagerInterface SoundManager { private get; set; }

		public override void Execute()
		{
			SoundManager.GenericSoundEvent("Play_UI_VideoAdEndedSignal", null);
		}
	}
}
