/*
 * Reads the damage amount from an engine DamageRecord.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public interface RecordDataProvider
    {
        int GetDamageAmount(DamageRecord record);
    }
}
