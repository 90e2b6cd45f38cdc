/*
 * Effect animation that fires one generic sound event and finishes immediately; CanYield always
 * answers true.
 */
namespace BravoNor.Game
{
	public class GenericSoundEventEffectAnimation : EffectAnimation
	{
		[Inject]
		public SoundManagerInterface SoundManagerInterface { private get; set; }

		public string AudioEvent;
		private bool IsComplete;

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return true;
		}

		protected override void OnStarted()
		{
			SoundManagerInterface.GenericSoundEvent( AudioEvent );
			// The flag is set before CompleteSignal fires, so listeners already see IsCompleted
			// return true.
			IsComplete = true;
			CompleteSignal.Dispatch (this);
		}
	}
}
