/*
 * Effect record of type PlayerPhaseEnd with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class PlayerPhaseEndRecord : EffectRecord
    {
        public PlayerPhaseEndRecord()
        {
            RecordType = RecordType.PlayerPhaseEnd;
        }
    }
}
