using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class CardPlayTriggerUtility
	{
		public CardPlayTriggerUtility() {
		}

		/// <summary>
		/// A one-time effect counts as playing a card as well as a play to lanes.
		/// </summary>
		public static bool IsCardPlayRelated(RecordType recordType)
		{
			return recordType == RecordType.PlayCardToLanes || recordType == RecordType.PlayOneTimeEffect;
		}
	}

	/// <summary>
	/// Fires once, on the first play whose entity asset id equals CardId.
	/// </summary>
	public class CardPlayedTrigger : GameEventTrigger
	{
		public int CardId;

		public CardPlayedTrigger ()
		{
		}

        [Inject]
		public CardGuidFinder CardGuidFinder { private get; set; }

		bool HasTriggered;

		public bool IsInterestedInThis (RecordType recordType)
		{
			return CardPlayTriggerUtility.IsCardPlayRelated (recordType);
		}

		public bool ShouldTrigger (Record record)
		{
			if (HasTriggered)
			{
				return false;
			}
			// The entity id is turned into an asset id so that any copy of the card matches.
			int entityId = record.GetInt (RecordKey.CardId);
			int guid = CardGuidFinder.GetAssetId (entityId);

			return guid == CardId;
		}

		public void HandleWasTriggered()
		{
			HasTriggered = true;
		}
	}
}
