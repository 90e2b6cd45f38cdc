/*
 * Serializable editor fields for a trigger setting, copied into a GameEventTriggerConfig. Card,
 * turn and record type are all copied, whichever of them the trigger type uses.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;

namespace BravoNor.Game
{
	[System.Serializable]
	public class GameEventTriggerEditorData
	{
		public GameEventTriggerType TriggerType;
		public CardEntry Card = new CardEntry ();
		public int TurnNumber;
		public RecordType TriggerRecordType;

		public GameEventTriggerEditorData ()
		{
		}

		public void CopyValuesTo (GameEventTriggerConfig config)
		{
			config.Type = TriggerType;
			config.CardId = Card.CardGuid;
			config.TurnNumber = TurnNumber;
			config.RecordType = TriggerRecordType;
		}
	}
}
