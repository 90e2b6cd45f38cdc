/*
 * Samples memory figures for the cheats performance view at most once every two seconds, while the
 * garbage collection count is refreshed on every UpdateData call. Each sample forces a full
 * collection first. It then reads resident memory from the platform object made by
 * CheatPerformanceMemeoryFactory, the Unity Profiler totals, the GC's total memory and the Mono
 * heap sizes into fields. UpdateView only copies those fields as raw numbers into the view's
 * texts.
 */
using System;
using BravoNor.Common;
using UnityEngine;
using BravoNor.AutomationServer;

namespace BravoNor.Cheats
{
	public class MemoryPerformanceUpdater : PerformanceUpdater
	{
		/// <summary>
		/// This is the amount of time to wait between performance menories updated (in seconds)
		/// </summary>
		private const double MEMORY_UPDATE_INTERVAL_IN_SECONDS = 2;

		private readonly CheatsPerformanceMetricsView View;
		private readonly CheatPerformanceMemory PerformanceMemory;

		/// <summary>
		/// Collection count taken at construction, so the shown count starts at zero for this
		/// updater.
		/// </summary>
		private readonly int InitialGcCount;

		private System.DateTime LastUpdate = System.DateTime.Now;

		private int CurrentGcCount = 0;

		private uint ProfilerTotalAllocatedMemory;
		private long GcTotalAllocatedMemory;
		private long ResidentMemoryUsage;
		private uint HeapSize;
		private uint UsedHeapSize;

		public MemoryPerformanceUpdater(CheatsPerformanceMetricsView view)
		{
			View = view;
			PerformanceMemory = new CheatPerformanceMemeoryFactory().GetCheatPerformanceMemory();

			InitialGcCount = GetGarbageCollectionCount();
		}

		public void UpdateData()
		{
			System.DateTime now = System.DateTime.Now;
			// The test is strictly greater than two seconds, so samples land just over two seconds
			// apart rather than exactly on it.
			if (now.Subtract(LastUpdate).TotalSeconds > MEMORY_UPDATE_INTERVAL_IN_SECONDS)
			{
				LastUpdate = now;

				// NOTE: We need to call the GC collection before getting any of the metrics
				System.GC.Collect();

				ResidentMemoryUsage = PerformanceMemory.GetResidentMemoryUsage();
				ProfilerTotalAllocatedMemory = Profiler.GetTotalAllocatedMemory();
				GcTotalAllocatedMemory = System.GC.GetTotalMemory(false);

				HeapSize = Profiler.GetMonoHeapSize();
				UsedHeapSize = Profiler.GetMonoUsedSize();
			}
			// Runs outside the interval check, so it updates every call; the forced collection in
			// each sample is itself part of this count.
			CurrentGcCount = GetGarbageCollectionCount() - InitialGcCount;
		}

		public void UpdateView()
		{
			View.ProfilerTotalAllocatedMemoryText.text = ProfilerTotalAllocatedMemory.ToString();
			View.GcTotalAllocatedMemoryText.text = GcTotalAllocatedMemory.ToString();
			View.GcCollectionCountText.text = CurrentGcCount.ToString();
			View.TotalResidentSizeText.text = ResidentMemoryUsage.ToString();
			View.UpdateText(View.UsedHeapSize, UsedHeapSize.ToString());
			View.UpdateText(View.HeapSize, HeapSize.ToString());
		}

		/// <summary>
		/// Adds the per-generation counts from generation 0 up to MaxGeneration; for example,
		/// counts of 10, 4 and 1 give 15.
		/// </summary>
		private int GetGarbageCollectionCount()
		{
			int collectionCount = 0;
			for (int gen = 0; gen <= System.GC.MaxGeneration; gen++)
			{
				collectionCount += System.GC.CollectionCount(gen);
			}
			return collectionCount;
		}
	}
}
