/*
 * Effect record of type StartMulliganTimer with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class StartMulliganTimerRecord : EffectRecord
    {
        public StartMulliganTimerRecord()
        {
            RecordType = RecordType.StartMulliganTimer;
        }
    }
}
