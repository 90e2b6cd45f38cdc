/*
 * Gives the local data and persists it, or resets it and then persists it.
 */
using BravoNor.Engine.Data;

namespace BravoNor.LocalDataStore
{
    public interface LocalDataProvider
    {
        LocalData GetLocalData();
        void PersistLocalData();
        void ResetAndPersistLocalData();
    }
}
