/*
 * Fires once, when a lane combat starts and that combat will include a block. It finds this by
 * looking ahead in the recorded history from the current processing position.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	public class BeforeCombatWithBlockTrigger : GameEventTrigger
	{
		bool HasTriggered;

		public BeforeCombatWithBlockTrigger ()
		{
		}

		[Inject]
		public HistoryProcessorModel HistoryProcessorModel { private get; set; }

		[Inject]
		public History History { private get; set; }

		public bool IsInterestedInThis (RecordType recordType)
		{
			return recordType == RecordType.LaneCombatStart;
		}

		public bool ShouldTrigger (Record record)
		{
			return !HasTriggered && IsLaneCombatWithABlock();
		}

		bool IsLaneCombatWithABlock ()
		{
			IList<Record> records = History.GetRecords ();
			// Scans the records after the current position and stops at the combat's end record.
			// With position 10, a BlockRecord at 12 and the end at 14, it returns true; with the
			// end record at 11, it returns false.
			for (int i = HistoryProcessorModel.CurrentPositionInHistory + 1; i < records.Count; i++)
			{
				if (records[i] is BlockRecord)
				{
					return true;
				}

				if(records[i] is LaneCombatEndRecord)
				{
					return false;
				}
			}
			return false;
		}

		public void HandleWasTriggered()
		{
			HasTriggered = true;
		}
	}
}
