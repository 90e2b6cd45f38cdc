/*
 * Gathers deck editor usage for one deck (deck and hero totals, the chosen hero and name, net
 * cards added and removed, final status) into a DeckEditor table payload and sends it through the
 * injected client. The tracker is then cleared, so each send reports only the edits since the
 * previous one.
 */
namespace BravoNor.DeckEditor
{
	using Common;
	using Engine.Data;
	using Inventory;
	using strange.extensions.injector;
	using CopernicusEvents;

	public class CopernicusDeckEditorMetricsSender
	{
		private const CopernicusTables TABLE_NAME = CopernicusTables.DeckEditor;

		[Inject]
		public Decks.PlayerDeckProvider PlayerDeckProvider { private get; set; }
		[Inject]
		public Decks.DecksHolder DecksHolder { private get; set; }
		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
		[Inject]
		public CopernicusClient CopernicusClient { private get; set; }
		[Inject]
		public CopernicusDeckEditorMetricsTracker CopernicusDeckEditorMetricsTracker { private get; set; }
		[Inject]
		public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

		public void SendMetrics(string deckId)
		{
			PlayerDeck playerDeck = PlayerDeckProvider.FindDeckById(deckId);

			var payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.DeckEditor);
			payload["DecksOwned"] = DecksHolder.GetLocalPlayerDecks().Decks.Count;
			payload["HeroesOwned"] = PlayerInventoryHolder.GetLocalPlayerInventory().Heroes.Count;
			// An unknown deck id still sends, with empty hero and name fields.
			payload["Hero"] = playerDeck == null ? string.Empty : playerDeck.HeroId;
			payload["DeckName"] = playerDeck == null ? string.Empty : playerDeck.Name;
			payload["CardsAdded"] = CopernicusDeckEditorMetricsTracker.GetNumCardsAdded();
			payload["CardsRemoved"] = CopernicusDeckEditorMetricsTracker.GetNumCardsRemoved();
			payload["Status"] = CopernicusDeckEditorMetricsTracker.DeckEditStatus.ToString();

			CopernicusClient.SendMetric(CopernicusTables.DeckEditor, payload);
			// Cleared after the send so the next session's counts start from zero.
			CopernicusDeckEditorMetricsTracker.ClearTrackedData();
		}
	}
}
