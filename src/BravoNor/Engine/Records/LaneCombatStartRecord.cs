/*
 * Record tagged LaneCombatStart holding one lane entity id, stored under the LaneId key.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class LaneCombatStartRecord : Record
	{
		public LaneCombatStartRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.LaneCombatStart;
		}

		public int LaneId
		{
			get { return GetEntityId(RecordKey.LaneId); }
			set { this.SetValue(RecordKey.LaneId, value); }
		}
	}
}
