/*
 * Record of type TurnStart that carries a TurnCount integer, stored and read under
 * RecordKey.TurnCount.
 */
namespace BravoNor.Engine.Records
{
    public class TurnStartRecord : Record
    {
        public TurnStartRecord()
        {
            RecordType = RecordType.TurnStart;
        }

        #region Fields

        public int TurnCount
        {
            get { return GetInt(RecordKey.TurnCount); }
            set { SetValue(RecordKey.TurnCount, value); }
        }

        #endregion
    }
}
