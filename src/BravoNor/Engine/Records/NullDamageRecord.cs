/*
 * Effect record of type NullDamage that carries one lane id, stored and read under
 * RecordKey.LaneId.
 */
namespace BravoNor.Engine.Records
{
    public class NullDamageRecord : EffectRecord
    {
        public NullDamageRecord()
        {
            RecordType = RecordType.NullDamage;
        }

        #region Fields

        public int LaneId
        {
            get { return GetEntityId(RecordKey.LaneId); }
            set { SetValue(RecordKey.LaneId, value); }
        }

        #endregion
    }
}
