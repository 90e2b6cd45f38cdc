/*
 * Shows ally and opponent hero levels in the view while the HeroLevels feature throttle is
 * enabled, updating each text from its own signal. When the throttle is off, it hides the view and
 * subscribes to nothing.
 */
using BravoNor.Common;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;

namespace BravoNor.HeroLevels
{
	public class HeroLevelViewMediator : Mediator
	{
		[Inject]
		public HeroLevelView View { private get; set; }
		[Inject]
		public SetAllyHeroLevelSignal SetAllyHeroLevelSignal { private get; set; }
		[Inject]
		public SetOpponentHeroLevelSignal SetOpponentHeroLevelSignal { private get; set; }
		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }

		public override void OnRegister()
		{
			// Returning early skips adding the listeners, so the level signals never change this
			// view.
			if (!ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels))
			{
				View.gameObject.SetActive(false);
				return;
			}

			SetAllyHeroLevelSignal.AddListener(SetAllyText);
			SetOpponentHeroLevelSignal.AddListener(SetOpponentText);
		}

		public override void OnRemove()
		{
			SetAllyHeroLevelSignal.RemoveListener(SetAllyText);
			SetOpponentHeroLevelSignal.RemoveListener(SetOpponentText);
		}

		/// <summary>
		/// Writes the level as plain digits.
		/// </summary>
		private void SetAllyText(int level)
		{
			View.AllyHeroLevel.text = level.ToString();
		}

		private void SetOpponentText(int level)
		{
			View.OpponentHeroLevel.text = level.ToString();
		}
	}
}
