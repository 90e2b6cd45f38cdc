/*
 * Free gems button view: show and hide toggle the button's game object, and SetInteractionDisabled
 * controls whether the button can be tapped.
 */
namespace BravoNor.Store
{
	using BravoNor.UI;

	using strange.extensions.mediation.impl;

	using UnityEngine;
	using UnityEngine.UI;

	public class FreeGemsButtonView : View
	{
		public HeroesButton Button;

		public void ShowButton()
		{
			this.Button.gameObject.SetActive(true);
		}

		public void HideButton()
		{
			this.Button.gameObject.SetActive(false);
		}

        public void SetInteractionDisabled(bool configDisallowInteraction)
        {
            // The flag is inverted, so passing true makes the button non-interactable.
            Button.interactable = !configDisallowInteraction;
        }
    }
}
