using strange.extensions.mediation.impl;
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Ends card rewarding when the player leaves the single card reward screen, so the game over
	/// flow moves on past the reward screen.
	/// </summary>
	public class SingleRewardGameOverViewMediator : Mediator
	{
		[Inject]
		public SingleRewardGameOverView View { private get; set; }

		[Inject]
		public CardRewardingCompleteSignal CardRewardingCompleteSignal { private get; set; }

		public override void OnRegister()
		{
			if (View.MainCanvas != null)
			{
				View.MainCanvas.worldCamera = Camera.main;
			}
			View.ContinueButtonClickedSignal.AddOnce(HandleContinue);
		}

		public override void OnRemove()
		{
			View.ContinueButtonClickedSignal.RemoveListener(HandleContinue);
		}

		private void HandleContinue()
		{
			CardRewardingCompleteSignal.Dispatch();
		}
	}
}
