/*
 * Effect record of type SlowRecord with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class SlowRecord : EffectRecord
    {
        public SlowRecord()
        {
            RecordType = RecordType.SlowRecord;
        }
    }
}
