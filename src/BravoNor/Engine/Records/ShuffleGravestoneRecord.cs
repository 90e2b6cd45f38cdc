/*
 * Effect record of type ShuffleGravestone that stores a lane id, a previous lane id under
 * OldLaneId, and an OrderInLane position. Both lane ids are read as entity ids, and the order is
 * read as a plain integer.
 */
namespace BravoNor.Engine.Records
{
    public class ShuffleGravestoneRecord : EffectRecord
    {
        public ShuffleGravestoneRecord()
        {
            RecordType = RecordType.ShuffleGravestone;
        }

        #region Fields

        public int LaneId
        {
            get { return GetEntityId(RecordKey.LaneId); }
            set { SetValue(RecordKey.LaneId, value); }
        }

        public int OldLaneId
        {
            get { return GetEntityId(RecordKey.OldLaneId); }
            set { SetValue(RecordKey.OldLaneId, value); }
        }

        public int OrderInLane
        {
            get { return GetInt(RecordKey.OrderInLane); }
            set { SetValue(RecordKey.OrderInLane, value); }
        }

        #endregion
    }
}
