/*
 * Record tagged LaneCombatEnd holding one lane entity id, stored under the LaneId key.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class LaneCombatEndRecord : Record
	{
		public LaneCombatEndRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.LaneCombatEnd;
		}

		public int LaneId
		{
			get { return GetEntityId(RecordKey.LaneId); }
			set { this.SetValue(RecordKey.LaneId, value); }
		}
	}
}
