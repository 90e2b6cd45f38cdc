/*
 * Keeps the net card changes and the outcome status of a deck edit session until ClearTrackedData.
 * Adding a card that was removed cancels the removal, and the reverse holds too. Example: remove
 * card 5 and then add it back, and both counts return to 0.
 */
namespace BravoNor.DeckEditor
{
	using System.Collections.Generic;

	public class CopernicusDeckEditorMetricsTracker
	{
		/// <summary>
		/// Lists rather than sets, so each copy of a card id counts: adding card 5 twice gives an
		/// added count of 2.
		/// </summary>
		private readonly List<int> CardsAdded = new List<int>();
		private readonly List<int> CardsRemoved = new List<int>();

		public DeckEditUsageStatus DeckEditStatus { get; private set; }

		public void TrackCardAdded(int cardId)
		{
			if (CardsRemoved.Contains(cardId))
			{
				CardsRemoved.Remove(cardId);
			}
			else
			{
				CardsAdded.Add(cardId);
			}
		}

		public void TrackCardRemoved(int cardId)
		{
			if (CardsAdded.Contains(cardId))
			{
				CardsAdded.Remove(cardId);
			}
			else
			{
				CardsRemoved.Add(cardId);
			}
		}

		public int GetNumCardsAdded()
		{
			return CardsAdded.Count;
		}

		public int GetNumCardsRemoved()
		{
			return CardsRemoved.Count;
		}

		/// <summary>
		/// Once FinishForMe is recorded it cannot be replaced until ClearTrackedData resets the
		/// status to Unknown.
		/// </summary>
		public void TrackDeckEditStatus(DeckEditUsageStatus deckEditStatus)
		{
			if (DeckEditStatus == DeckEditUsageStatus.FinishForMe)
				return;

			DeckEditStatus = deckEditStatus;
		}

		public void ClearTrackedData()
		{
			DeckEditStatus = DeckEditUsageStatus.Unknown;
			CardsAdded.Clear();
			CardsRemoved.Clear();
		}
	}
}
