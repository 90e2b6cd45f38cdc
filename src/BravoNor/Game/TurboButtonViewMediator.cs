/*
 * Mediates the turbo button when the feature toggle is on and the match is not PvP. It shows the
 * button, hides it during full-screen sequences, and switches Time.timeScale between 1 and 3 on
 * each tap. When the final blow animation starts, it restores normal speed, hides the button and
 * stops reshowing it.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public class TurboButtonViewMediator : Mediator
	{
		[Inject]
		public TurboButtonView View { private get; set; }

		[Inject]
		public MatchType MatchType { private get; set; }

		[Inject]
		public FullScreenStartedSignal FullScreenStartedSignal { private get; set; }

		[Inject]
		public FullScreenStoppedSignal FullScreenStoppedSignal { private get; set; }

		[Inject]
		public FinalBlowEffectAnimationStartedSignal FinalBlowEffectAnimationStartedSignal { private get; set; }

		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }

		public override void OnRegister()
		{
			// Returning early skips all listener setup, so the button stays hidden as Awake left
			// it.
			if (!ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.TurboButton))
			{
				return;
			}
			if (MatchType.IsPvp())
			{
				return;
			}

			FinalBlowEffectAnimationStartedSignal.AddListener(HandleGameOver);

			FullScreenStartedSignal.AddListener(HideView);
			FullScreenStoppedSignal.AddListener(ShowView);

			View.Button.TapSignal.AddListener(ToggleSpeed);

			ShowView();
		}

		public override void OnRemove()
		{
			FinalBlowEffectAnimationStartedSignal.RemoveListener(HandleGameOver);

			FullScreenStartedSignal.RemoveListener(HideView);
			FullScreenStoppedSignal.RemoveListener(ShowView);

			View.Button.TapSignal.RemoveListener(ToggleSpeed);

			// Normal speed is restored only if turbo was left on, so leaving the scene does not
			// keep the game at triple speed.
			if (View.IsTurboOn)
			{
				Time.timeScale = 1;
			}
		}

		private void HandleGameOver()
		{
			Time.timeScale = 1;
			HideView();
			// Removing ShowView keeps a later full-screen stop from bringing the button back after
			// the game has ended.
			FullScreenStoppedSignal.RemoveListener(ShowView);
		}

		private void HideView()
		{
			View.SetVisible(false);
		}

		private void ShowView()
		{
			View.SetVisible(true);
		}

		private void ToggleSpeed()
		{
			View.ToggleSpeed();
			Time.timeScale = View.IsTurboOn ? 3 : 1;
		}
	}
}
