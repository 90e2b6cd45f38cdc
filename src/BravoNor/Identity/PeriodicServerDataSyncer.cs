using System.Collections;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Identity
{
	/// <summary>
	/// Once the player data has first been synced, every data type with pending changes is synced
	/// again at a fixed interval, for as long as the app runs.
	/// </summary>
	public class PeriodicServerDataSyncer
	{
		public const float SYNC_INTERVAL_SECONDS = 300f;

		[Inject]
		public ISyncCoordinator SyncCoordinator { private get; set; }

		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		private bool Started;

		/// <summary>
		/// Starting again while running changes nothing.
		/// </summary>
		public void Init()
		{
			if (Started)
			{
				return;
			}
			Started = true;
			RoutineRunner.StartCoroutine(SyncPeriodically());
		}

		private IEnumerator SyncPeriodically()
		{
			while (true)
			{
				yield return new WaitForSeconds(SYNC_INTERVAL_SECONDS);
				foreach (SyncDataType dataType in SyncCoordinator.AllSyncDataTypes)
				{
					SyncCoordinator.RequestSyncLevel(dataType, SyncLevelRequired.IfDelta);
				}
				SyncCoordinator.SyncData();
			}
		}
	}
}
