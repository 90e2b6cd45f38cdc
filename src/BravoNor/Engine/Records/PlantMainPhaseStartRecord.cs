/*
 * Effect record of type PlantMainPhaseStart with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class PlantMainPhaseStartRecord : EffectRecord
    {
        public PlantMainPhaseStartRecord()
        {
            RecordType = RecordType.PlantMainPhaseStart;
        }
    }
}
