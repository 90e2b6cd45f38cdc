/*
 * Effect record of type ReturnToHandFromPlay with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class ReturnToHandFromPlayRecord : EffectRecord
    {
        public ReturnToHandFromPlayRecord()
        {
            RecordType = RecordType.ReturnToHandFromPlay;
        }
    }
}
