/*
 * Fires once, during the configured turn, when a drawn card's entity maps to the asset id held in
 * CardGuid.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class DrawSpecificCardTrigger : GameEventTrigger
	{
		public int TurnNumber;
		public int CardGuid;

		public DrawSpecificCardTrigger()
		{
		}

		[Inject]
		public HistoryProcessorModel Model { private get; set; }

        [Inject]
		public CardGuidFinder CardGuidFinder { private get; set; }

		bool HasTriggered;

		public bool IsInterestedInThis (RecordType recordType)
		{
			return recordType == RecordType.DrawCard;
		}

		public bool ShouldTrigger (Record record)
		{
			if (HasTriggered)
			{
				return false;
			}
			if (Model.CurrentTurnInHistory == TurnNumber)
			{
                // Draw records carry the card as CardIdData, so the entity id is mapped to an
                // asset id before it is compared with CardGuid.
                int entityId = record.GetValue<BravoNor.Engine.Records.CardIdData> (RecordKey.CardIdData).EntityId;
				int gui = CardGuidFinder.GetAssetId (entityId);

				return gui == CardGuid;
			}
			return false;
		}

		public void HandleWasTriggered()
		{
			HasTriggered = true;
		}
	}
}
