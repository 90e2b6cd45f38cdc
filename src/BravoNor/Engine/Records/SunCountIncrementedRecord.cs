/*
 * Records a player's sun count being incremented. It holds the player's entity id, the amount
 * incremented and a TotalSun value, each under its own record key. The player id is read as an
 * entity id, and the two amounts are read as plain integers.
 */
namespace BravoNor.Engine.Records
{
    public class SunCountIncrementedRecord : Record
    {
        public SunCountIncrementedRecord()
        {
            RecordType = RecordType.SunCountIncremented;
        }

        #region Fields

        public int PlayerId
        {
            get { return GetEntityId(RecordKey.PlayerId); }
            set { SetValue(RecordKey.PlayerId, value); }
        }

        public int AmountIncremented
        {
            get { return GetInt(RecordKey.AmountIncremented); }
            set { SetValue(RecordKey.AmountIncremented, value); }
        }

        public int TotalSun
        {
            get { return GetInt(RecordKey.TotalSun); }
            set { SetValue(RecordKey.TotalSun, value); }
        }

        #endregion
    }
}
