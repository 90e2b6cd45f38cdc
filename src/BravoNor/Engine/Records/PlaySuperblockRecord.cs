/*
 * Record of type PlaySuperblock that holds a card id and a hand id. Both are read as entity ids
 * from RecordKey.CardId and RecordKey.HandId.
 */
namespace BravoNor.Engine.Records
{
    public class PlaySuperblockRecord : Record
    {
        public PlaySuperblockRecord()
        {
            RecordType = RecordType.PlaySuperblock;
        }

        #region Fields

        public int CardId
        {
            get { return GetEntityId(RecordKey.CardId); }
            set { SetValue(RecordKey.CardId, value); }
        }

        public int HandId
        {
            get { return GetEntityId(RecordKey.HandId); }
            set { SetValue(RecordKey.HandId, value); }
        }

        #endregion
    }
}
