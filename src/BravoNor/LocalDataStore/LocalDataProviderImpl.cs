/*
 * Keeps one lazily loaded LocalData in memory and writes it through LocalDataPersister on request.
 * The first GetLocalData or PersistLocalData call loads or creates the data, marks its daily
 * battle time as UTC, and records PlayerDataLevel as a crash-report key. Later calls return the
 * same object, so callers mutate it directly and then call PersistLocalData to save it.
 */
using System;
using BravoNor.Crashlytics;
using BravoNor.Engine.Data;

namespace BravoNor.LocalDataStore
{
	public class LocalDataProviderImpl : LocalDataProvider
	{
		private LocalData LocalDataCache;
		
		[Inject] public LocalDataPersister LocalDataPersister {private get; set; }
		[Inject] public CrashReportEnhancer CrashReportEnhancer { private get; set; }

		public LocalData GetLocalData()
		{
			return GetOrLoadCachedLocalData();
		}

		public void PersistLocalData()
		{
			LocalData localData = GetOrLoadCachedLocalData();
			UpdateCrashReportEnhancer();
			LocalDataPersister.Write(localData);
		}

		public void ResetAndPersistLocalData()
		{
			LocalDataCache = new LocalData();
			PersistLocalData();
		}

		private LocalData GetOrLoadCachedLocalData()
		{
			if (LocalDataCache != null) {
				return LocalDataCache;
			}

			LocalDataCache = LocalDataPersister.LoadOrCreate();
		    FixUpUnspecifiedDateTime(LocalDataCache);
            UpdateCrashReportEnhancer();
            
			return LocalDataCache;
		}
		
		/// <summary>
		/// Reads LocalDataCache directly, so it must only run after the cache is filled, which both
		/// callers ensure.
		/// </summary>
		private void UpdateCrashReportEnhancer()
		{
			CrashReportEnhancer.SetKeyValue("PlayerDataLevel", LocalDataCache.PlayerDataLevel.ToString());
		}

		///<summary>
		///Marks the loaded daily battle completion time as UTC without changing its value.
		///</summary>
		private void FixUpUnspecifiedDateTime(LocalData localData)
        {
		    localData.LastDailyBattleCompletionUtc = DateTime.SpecifyKind(localData.LastDailyBattleCompletionUtc, DateTimeKind.Utc);
        }
	}
}
