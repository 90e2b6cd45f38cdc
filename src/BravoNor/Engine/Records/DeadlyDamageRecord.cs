using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
    /// <summary>
    /// Record that represents a DeadlyDamage effect.
    /// </summary>
    public class DeadlyDamageRecord : Record
    {
        /// <summary>
        /// Uses only the base record keys.
        /// </summary>
        public DeadlyDamageRecord() : base()
        {
            RecordType = BravoNor.Engine.RecordType.DeadlyDamage;
        }
    }
}
