/*
 * Holds flags for persistent store visibility, loading, and waiting for offers.
 */
using BravoNor.Application;

namespace BravoNor.Store
{
    public class PersistentStoreModel
    {
        public bool PersistentStoreVisible;

        public bool IsLoading;
        public bool IsWaitingForOffers;
    }
}
