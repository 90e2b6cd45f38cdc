/*
 * Unity view for the turbo speed button. It holds the canvas whose active state shows or hides the
 * button, plus the toggle flag the mediator reads to set the time scale. The button starts hidden
 * on Awake.
 */
using BravoNor.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public class TurboButtonView : View
	{
		[HideInInspector] public bool IsTurboOn;

		public GameObject Canvas;
		public HeroesButton Button;

		protected override void Awake()
		{
			SetVisible(false);
		}

		public void SetVisible(bool isActive)
		{
			if (Canvas.gameObject.activeSelf != isActive)
			{
				Canvas.gameObject.SetActive(isActive);
			}
		}

		public void ToggleSpeed()
		{
			IsTurboOn = !IsTurboOn;
		}
	}
}
