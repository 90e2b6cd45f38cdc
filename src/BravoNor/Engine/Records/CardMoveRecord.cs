/*
 * EffectRecord tagged CardMove that stores the lane the card moves into, the lane it had been in,
 * and its position within the new lane.
 */
namespace BravoNor.Engine.Records
{
	public class CardMoveRecord : EffectRecord
	{
		public CardMoveRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.CardMove;
		}

		public int LaneId
		{
			get { return GetEntityId(RecordKey.LaneId); }
			set { this.SetValue(RecordKey.LaneId, value); }
		}

		public int OldLaneId
		{
			get { return GetEntityId(RecordKey.OldLaneId); }
			set { this.SetValue(RecordKey.OldLaneId, value); }
		}

		public int OrderInLane
		{
			get { return GetInt(RecordKey.OrderInLane); }
			set { this.SetValue(RecordKey.OrderInLane, value); }
		}
	}
}
