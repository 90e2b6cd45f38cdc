/*
 * Watches the process's resident memory against a limit. The limit comes in megabytes from a GATS
 * property, with 250 passed as the default. A coroutine waits for the sampling interval, then
 * checks memory, and repeats. Each time memory exceeds the limit, it logs an error and dispatches
 * the overlay signal. Start restarts the loop and Stop halts it. The binder registers these types
 * and the start command only when cheats are enabled.
 */
using System.Collections;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Application;

namespace BravoNor.Cheats
{
	public class MaxMemoryThresholdModel
	{
		const string MEMORY_THRESHOLD_GATS_KEY = "MaxMemoryInMegabytes";

		public int ThresholdInMegabytes;

		public void SetDefaultThreshold(GatsClientInterface gats)
		{
			ThresholdInMegabytes = gats.GetIntegerProperty(MEMORY_THRESHOLD_GATS_KEY, 250);
		}

		public long GetThresholdInBytes()
		{
			const int bytesPerMegabyte = 1024 * 1024;
			// The cast to long comes before the multiply so large values cannot overflow int. For
			// example, 250 gives 262,144,000, and 4096 gives 4,294,967,296, which is beyond the
			// int range.
			return (long)ThresholdInMegabytes * bytesPerMegabyte;
		}
	}

	public struct MemoryState
	{
		public readonly long CurrentMemory;
		public readonly long MaxMemory;

		public MemoryState(long currentMemory, long maxMemory)
		{
			CurrentMemory = currentMemory;
			MaxMemory = maxMemory;
		}

		public bool IsUsingTooMuchMemory()
		{
			// Strictly greater, so memory exactly at the limit does not count as too much.
			return CurrentMemory > MaxMemory;
		}

		public override string ToString()
		{
			return string.Format("Current Memory: {0}, Threshold: {1}", CurrentMemory, MaxMemory);
		}
	}

	public class MemoryMonitor
	{
		const float DEFAULT_SAMPLING_RATE_IN_SECONDS = 5f;

		readonly IRoutineRunner RoutineRunner;
		readonly CheatPerformanceMemory MemoryProvider;
		readonly MaxMemoryThresholdModel MemoryThresholdModel;
		readonly TheMemoryIsTooDamnHighSignal ThresholdSurpassedSignal;
		readonly WaitForSecondsFactory WaitForSecondsFactory;
		readonly ChannelLogger Logger;

		/// <summary>
		/// Read on each loop pass, so a change takes effect from the next wait.
		/// </summary>
		public float SamplingRateInSeconds { get; set; }

		IEnumerator CurrentCoroutine;

		public MemoryMonitor(
			IRoutineRunner routineRunner,
			CheatPerformanceMemeoryFactory memoryProviderFactory,
			MaxMemoryThresholdModel memoryThresholdModel,
			TheMemoryIsTooDamnHighSignal thresholdSurpassedSignal,
			WaitForSecondsFactory waitForSecondsFactory,
			ChannelLogger logger
		)
		{
			RoutineRunner = routineRunner;
			MemoryThresholdModel = memoryThresholdModel;
			ThresholdSurpassedSignal = thresholdSurpassedSignal;
			WaitForSecondsFactory = waitForSecondsFactory;
			Logger = logger;

			MemoryProvider = memoryProviderFactory.GetCheatPerformanceMemory();
			SamplingRateInSeconds = DEFAULT_SAMPLING_RATE_IN_SECONDS;
		}

		public void Start()
		{
			// Stops any running loop first, so calling Start twice never leaves two loops running.
			Stop();
			CurrentCoroutine = WaitAndCheckMemory();
			RoutineRunner.StartCoroutine(CurrentCoroutine);
		}

		public void Stop()
		{
			if (null != CurrentCoroutine)
			{
				RoutineRunner.StopCoroutine(CurrentCoroutine);
			}
		}

		private IEnumerator WaitAndCheckMemory()
		{
			while (true)
			{
				// The wait comes before the check, so the first check happens one sampling
				// interval after Start (5 s by default).
				yield return WaitForSecondsFactory.Create(SamplingRateInSeconds);
				CheckMemory();
			}
		}

		private void CheckMemory()
		{
			var memoryState = GetMemoryState();

			if (memoryState.IsUsingTooMuchMemory())
			{
				Logger.LogError("PERFORMANCE", string.Format("MAX MEMORY REACHED: {0}", memoryState));
				// This fires on every sample while memory stays over the limit. The overlay's
				// IsShowing guard turns repeated shows into no-ops.
				ThresholdSurpassedSignal.Dispatch();
			}
		}

		private MemoryState GetMemoryState()
		{
			var currentMemory = MemoryProvider.GetResidentMemoryUsage();
			var maxMemory = MemoryThresholdModel.GetThresholdInBytes();
			return new MemoryState(currentMemory, maxMemory);
		}
	}

	public class MemoryMonitorBinder : MvcsContextBinder
	{
		public static MvcsContextBinder GetInstance()
		{
			var defineReader = DefineReader.GetInstance();
			// Without cheats, an empty base binder is returned, so none of the monitoring types
			// are bound.
			return defineReader.IsCheatsEnabled() ? new MemoryMonitorBinder() : new MvcsContextBinder();
		}

		public override void BindInjections(strange.extensions.injector.api.IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<CheatPerformanceMemeoryFactory>().To<CheatPerformanceMemeoryFactory>();
			injectionBinder.Bind<TheMemoryIsTooDamnHighSignal>().ToSingleton();
			injectionBinder.Bind<HideTheMemoryIsTooDamnHighOverlaySignal>().ToSingleton();
			injectionBinder.Bind<MaxMemoryThresholdModel>().ToSingleton();
			injectionBinder.Bind<MemoryMonitor>().ToSingleton();
			injectionBinder.Bind<MaxMemoryReachedViewController>().ToSingleton();
		}

		public override void BindCommands(strange.extensions.command.api.ICommandBinder commandBinder)
		{
			// Dispatching StartMonitoringMemorySignal runs StartMonitoringMemoryCommand.
			commandBinder.Bind<StartMonitoringMemorySignal>().To<StartMonitoringMemoryCommand>();
		}
	}
}
