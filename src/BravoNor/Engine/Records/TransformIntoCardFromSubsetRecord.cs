/*
 * Effect record of type TransformIntoCard that holds a lane id, a position in the lane and a
 * CardIdData value. The lane id is read as an entity id. Card is read through the generic GetValue
 * under RecordKey.CardIdData, not through a typed getter.
 */
namespace BravoNor.Engine.Records
{
    public class TransformIntoCardFromSubsetRecord : EffectRecord
    {
        public TransformIntoCardFromSubsetRecord()
        {
            RecordType = RecordType.TransformIntoCard;
        }

        #region Fields

        public int LaneId
        {
            get { return GetEntityId(RecordKey.LaneId); }
            set { SetValue(RecordKey.LaneId, value); }
        }

        public int OrderInLane
        {
            get { return GetInt(RecordKey.OrderInLane); }
            set { SetValue(RecordKey.OrderInLane, value); }
        }

        public CardIdData Card {
            get { return GetValue<CardIdData>(RecordKey.CardIdData); }
            set { SetValue(RecordKey.CardIdData, value); }
        }

        #endregion
    }
}
