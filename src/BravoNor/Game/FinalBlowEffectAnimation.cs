namespace BravoNor.Game
{
	/// <summary>
	/// The blow that ends the game: the explosion shows on the hero of the side that lost it,
	/// and the animation completes at once, so the game over flow follows without waiting.
	/// </summary>
	public class FinalBlowEffectAnimation : EffectAnimation
	{
		[Inject]
		public FinalBlowEffectAnimationStartedSignal StartedSignal { private get; set; }

		[Inject]
		public ShowLocalFinalBlowExplosionSignal ShowLocalExplosionSignal { private get; set; }

		[Inject]
		public ShowOpponentFinalBlowExplosionSignal ShowOpponentExplosionSignal { private get; set; }

		/// <summary>
		/// True when the local player's hero takes the blow.
		/// </summary>
		public bool IsLocalPlayer;

		private bool IsComplete;

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return false;
		}

		protected override void OnStarted()
		{
			StartedSignal.Dispatch();
			if (IsLocalPlayer)
			{
				ShowLocalExplosionSignal.Dispatch();
			}
			else
			{
				ShowOpponentExplosionSignal.Dispatch();
			}
			IsComplete = true;
			CompleteSignal.Dispatch(this);
		}
	}
}
