/*
 * Holds the gem counter's label, the buy-more button, and the names of the sound parameter and
 * sound used by its mediator.
 */
using BravoNor.Store;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.Common
{
	public class GemCounterView : View
	{
		public StoreButtonView BuyMoreButton;
		public TextMeshProUGUI CountLabel;
		public string CounterRtpc;
		public string CounterIncrementSound;

		/// <summary>
		/// This method and SetInteractionDisabled toggle the same button in opposite senses, so
		/// whichever is called last decides visibility.
		/// </summary>
		public void SetBuyMoreButtonEnabled(bool isEnabled)
		{
			if (BuyMoreButton != null)
			{
				BuyMoreButton.gameObject.SetActive(isEnabled);
			}
		}

		public void SetGemCount(string countLabel)
		{
			if (CountLabel != null)
			{
				CountLabel.text = countLabel;
			}
		}

		public void SetInteractionDisabled(bool disable)
		{
			if (BuyMoreButton != null)
			{
				BuyMoreButton.gameObject.SetActive(!disable);
			}
		}
	}
}
