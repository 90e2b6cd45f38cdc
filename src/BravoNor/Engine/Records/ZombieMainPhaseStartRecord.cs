/*
 * Effect record of type ZombieMainPhaseStart with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class ZombieMainPhaseStartRecord : EffectRecord
    {
        public ZombieMainPhaseStartRecord()
        {
            RecordType = RecordType.ZombieMainPhaseStart;
        }
    }
}
