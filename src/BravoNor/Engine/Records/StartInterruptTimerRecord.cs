/*
 * Effect record of type StartInterruptTimer with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class StartInterruptTimerRecord : EffectRecord
    {
        public StartInterruptTimerRecord()
        {
            RecordType = RecordType.StartInterruptTimer;
        }
    }
}
