/*
 * Effect record of type UnslowRecord with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class UnslowRecord : EffectRecord
    {
        public UnslowRecord()
        {
            RecordType = RecordType.UnslowRecord;
        }
    }
}
