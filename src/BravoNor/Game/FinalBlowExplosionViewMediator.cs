using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
	/// <summary>
	/// Plays the explosion of the hero the final blow lands on: the local hero's view answers the
	/// local signal and the opponent's view the opponent one.
	/// </summary>
	public class FinalBlowExplosionViewMediator : Mediator
	{
		[Inject]
		public FinalBlowExplosionView View { private get; set; }

		[Inject]
		public ShowLocalFinalBlowExplosionSignal ShowLocalExplosionSignal { private get; set; }

		[Inject]
		public ShowOpponentFinalBlowExplosionSignal ShowOpponentExplosionSignal { private get; set; }

		public override void OnRegister()
		{
			if (View.IsLocal)
			{
				ShowLocalExplosionSignal.AddListener(View.Explode);
			}
			else
			{
				ShowOpponentExplosionSignal.AddListener(View.Explode);
			}
		}

		public override void OnRemove()
		{
			ShowLocalExplosionSignal.RemoveListener(View.Explode);
			ShowOpponentExplosionSignal.RemoveListener(View.Explode);
		}
	}
}
