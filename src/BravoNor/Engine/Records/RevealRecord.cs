/*
 * Effect record of type Reveal with no fields beyond its base.
 */
namespace BravoNor.Engine.Records
{
    public class RevealRecord : EffectRecord
    {
        public RevealRecord()
        {
            RecordType = RecordType.Reveal;
        }
    }
}
