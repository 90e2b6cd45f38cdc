/*
 * Two record data providers turn a DamageRecord's damage into an amount in different ways: one
 * reduces it to a 0 or 1 hit flag, the other passes the raw amount through. Each class keeps its
 * own static instance, created on the first GetInstance call.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class SingleDamageRecordDataProvider : RecordDataProvider
    {
        private static RecordDataProvider Instance;

        public SingleDamageRecordDataProvider()
        {

        }

        public static RecordDataProvider GetInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // object.
            if (Instance == null)
            {
                Instance = new SingleDamageRecordDataProvider();
            }
            return Instance;
        }

        public int GetDamageAmount(DamageRecord record)
        {
            // The result counts whether a hit happened rather than how much damage it did. For
            // example, DamageAmount 7 gives 1, while 0 or a negative amount gives 0.
            return (record.DamageAmount > 0) ? 1 : 0;
        }
    }

    public class FullDamageRecordDataProvider : RecordDataProvider
    {
        private static RecordDataProvider Instance;

        public FullDamageRecordDataProvider() { }

        public static RecordDataProvider GetInstance()
        {
            if (Instance == null)
            {
                Instance = new FullDamageRecordDataProvider();
            }
            return Instance;
        }

        public int GetDamageAmount(DamageRecord record)
        {
            // The raw amount is returned unchanged, so a value of 0 or below comes back as is.
            return record.DamageAmount;
        }
    }
}
