/*
 * Effect record of type StartTurnTimer with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class StartTurnTimerRecord : EffectRecord
    {
        public StartTurnTimerRecord()
        {
            RecordType = RecordType.StartTurnTimer;
        }
    }
}
