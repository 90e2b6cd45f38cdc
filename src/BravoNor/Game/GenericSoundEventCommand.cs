/*
 * Command that, when executed, sends the injected sound data's event string to the sound manager.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
	public class GenericSoundEventCommand : HeroesCommand
	{
		[Inject]
		public GenericSoundData SoundData { private get; set; }
		[Inject]
		public SoundManagerInterface SoundManager { private get; set; }

		public override void Execute()
		{
			SoundManager.GenericSoundEvent ( SoundData.GetEvent () );
		}
	}
}
