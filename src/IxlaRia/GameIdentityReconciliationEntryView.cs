/*
 * Supplies the game-specific parts of a reconciliation list row. IsNewProfile treats an identity
 * as new when its cards-collected string equals the configured new-profile count. ShowNewProfile
 * hides the name and stat labels in favour of the new-profile prompts. ShowProfile fills in the
 * name, last played and cards collected.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia{
	using IxlaRia;
	
	public class GameIdentityReconciliationEntryView : IdentityReconciliationEntryView
	{
		public GameObject LastPlayedLabel;
		public GameObject CardsCollectedLabel;
		public GameObject NewProfileLabel;
		public GameObject StartNewGameLabel;

		protected override bool IsNewProfile(IdentityData data)
		{
			var gameIdentityData = data as GameIdentityData;
			return string.Equals (gameIdentityData.cardsCollected, IxlaRiaConfig.GetInt(GameIdentityData.NEW_PROFILE_CARD_COUNT_CONFIG_KEY).ToString());
		}

		protected override void ShowNewProfile()
		{
			NameLabel.SetActive (false);
			LastPlayedLabel.SetActive (false);
			CardsCollectedLabel.SetActive (false);
			NewProfileLabel.SetActive (true);
			StartNewGameLabel.SetActive (true);
		}

		protected override void ShowProfile(IdentityData data)
		{
			var gameIdentityData = data as GameIdentityData;
			NameLabel.GetComponent<Text>().text = data.DisplayName;

			var lastPlayedText = LastPlayedLabel.GetComponent<TMPro.TextMeshProUGUI>();
			// Appends to the label's existing text, so the prefab text serves as the caption in
			// front of the value.
			lastPlayedText.text = lastPlayedText.text + " " + gameIdentityData.lastPlayed;

			var cardsCollectedText = CardsCollectedLabel.GetComponent<TMPro.TextMeshProUGUI>();
			cardsCollectedText.text = cardsCollectedText.text + " " + gameIdentityData.cardsCollected;
			NewProfileLabel.SetActive(false);
			StartNewGameLabel.SetActive(false);	
		}
	}

}
