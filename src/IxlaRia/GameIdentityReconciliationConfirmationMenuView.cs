/*
 * Fills the reconciliation confirmation panel for one identity. A profile whose cards-collected
 * string equals the configured new-profile count shows only the new-profile and start-new-game
 * labels. Any other profile shows its name, last played and cards collected. The panel refuses
 * forced closing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia{
	public class GameIdentityReconciliationConfirmationMenuView : IdentityReconciliationConfirmationMenuView
	{
		public GameObject LastPlayedLabel;
		public GameObject CardsCollectedLabel;
		public GameObject NewProfileLabel;
		public GameObject StartNewGameLabel;

		public override void Setup(IdentityData data)
		{
			GameIdentityData gameIdentityData = data as GameIdentityData;
			if (string.Equals (gameIdentityData.cardsCollected, IxlaRiaConfig.GetInt(GameIdentityData.NEW_PROFILE_CARD_COUNT_CONFIG_KEY).ToString()))
			{
				NameLabel.SetActive (false);
				LastPlayedLabel.SetActive (false);
				CardsCollectedLabel.SetActive (false);
				NewProfileLabel.SetActive (true);
				StartNewGameLabel.SetActive (true);
				return;
			}

			NameLabel.GetComponent<Text>().text = data.DisplayName;

			var lastPlayedText = LastPlayedLabel.GetComponent<TMPro.TextMeshProUGUI>();
			// Appends to the label's current text, so the prefab text acts as a caption. Calling
			// Setup again on the same view appends the value a second time.
			lastPlayedText.text = lastPlayedText.text + " " + gameIdentityData.lastPlayed;

			var cardsCollectedText = CardsCollectedLabel.GetComponent<TMPro.TextMeshProUGUI>();
			cardsCollectedText.text = cardsCollectedText.text + " " + gameIdentityData.cardsCollected;
			NewProfileLabel.SetActive(false);
			StartNewGameLabel.SetActive(false);
		}

		// Confirmation Menu can never be canceled since its a confirmation
		public override bool CanForceClose()
		{
			return false;
		}
	}
}
