/*
 * Effect record of type ZombieSurprisePhaseStart with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class ZombieSurprisePhaseStartRecord : EffectRecord
    {
        public ZombieSurprisePhaseStartRecord()
        {
            RecordType = RecordType.ZombieSurprisePhaseStart;
        }
    }
}
