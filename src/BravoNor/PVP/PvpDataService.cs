/*
 * Holds one in-memory PvpData, loaded lazily from PvpDataPersister on first read and written back
 * on save or update, and remembers the value that the last update replaced. UpdatePvpData writes
 * the new data before dispatching PvpDataChangedSignal, so listeners that read it see what was
 * stored.
 */
using BravoNor.Common;
using BravoNor.Engine.Dtos;

namespace BravoNor.PVP
{
    public class PvpDataService
    {
        [Inject]
        public PvpDataPersister Persister { private get; set; }
        [Inject]
        public PvpDataChangedSignal PvpDataChangedSignal { private get; set; }

        private PvpData CachedDataField;
        private PvpData PreviousData;

        private PvpData CachedData
        {
            get
            {
                // A null cache means nothing is loaded yet, so each read retries LoadOrCreate
                // until a non-null value is held.
                if (CachedDataField == null)
                {
                    CachedDataField = Persister.LoadOrCreate();
                }

                return CachedDataField;
            }

            set
            {
                CachedDataField = value;
            }
        }

        public virtual PvpData GetPvpData()
        {
            return CachedData;
        }

        public virtual void SavePvpData()
        {
            var data = GetPvpData();
            Persister.Write(data);
        }

        public virtual void UpdatePvpData(PvpData newData)
        {
            // This reads through the property, so even the first update records the stored data as
            // previous rather than null.
            PreviousData = CachedData;
            CachedData = newData;
            Persister.Write(newData);
            PvpDataChangedSignal.Dispatch();
        }

        public virtual PvpData GetPreviousPvpData()
        {
            // Before any update, the previous data and the current data are the same object.
            return PreviousData ?? CachedData;
        }
    }
}
