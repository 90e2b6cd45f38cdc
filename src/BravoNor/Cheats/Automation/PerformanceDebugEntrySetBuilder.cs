/*
 * Fills the debug menu's Performance section with entries for an automated game run, metrics
 * overlays, an async load delay, timing dumps, screen loader info, frame rate and VSync limits,
 * and memory monitoring. Each entry pairs a menu path with a callback or a value getter. Callbacks
 * change DebugConfig, Unity's frame settings, the memory monitor or its threshold model, or they
 * dispatch injected signals. Info entries read their value inside a lambda, so the value is read
 * when the lambda runs rather than when the menu is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Cheats.Automation
{
	public class PerformanceDebugEntrySetBuilder : DebugEntrySetBuilder
	{
        [Inject]
        public PlayAutomatedGameSignal PlayAutomatedGameSignal { private get; set; }

		[Inject]
		public DebugConfig DebugConfig { private get; set; }

		[Inject]
		public ShowPerformanceMetricsSignal ShowPerformanceMetricsSignal { private get; set; }

		[Inject]
		public HidePerformanceMetricsSignal HidePerformanceMetricsSignal { private get; set; }

		[Inject]
		public AutomationServerData AutomationData { private get; set; }

		[Inject]
		public JsonClassDeserializationWrapper JsonWrapper { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		[Inject]
		public ScreenLoaderInfoDebugViewController ScreenLoaderInfoDebugViewController { private get; set; }

		[Inject]
		public FilePaths FilePaths { private get; set; }

		[Inject]
		public MemoryMonitor MemoryMonitor { private get; set; }

		[Inject]
		public TheMemoryIsTooDamnHighSignal MaxMemoryReachedSignal { private get; set; }

		[Inject]
		public StartMonitoringMemorySignal StartMonitoringMemorySignal { private get; set; }

		[Inject]
		public HideTheMemoryIsTooDamnHighOverlaySignal HideMemoryOverlaySignal { private get; set; }

		[Inject]
		public MaxMemoryThresholdModel MemoryThresholdModel { private get; set; }

		public void AddEntries (DebugMenuEntrySet entrySet)
		{
            entrySet.AddActionEntry("Performance/Play automated game", BuildAndDispatchAutomatedGamePlay);

            AddMetricsToggles (entrySet);
            AddAsyncLoadDelayMenu (entrySet);
			entrySet.AddActionEntry ("Performance/Print Timings", PrintTimedData);
			AddScreenMemoryUsageEntry (entrySet);

			AddFpsEntries (entrySet);
			AddVSyncEntries (entrySet);

			AddMemoryMonitorEntries (entrySet);
		}

		private void AddMetricsToggles (DebugMenuEntrySet entrySet)
		{
			AddMetricsToggle (entrySet, PerformanceRunType.All);
			AddMetricsToggle (entrySet, PerformanceRunType.Fps);
			AddMetricsToggle (entrySet, PerformanceRunType.Memory);
		}

		private void AddMetricsToggle (DebugMenuEntrySet entrySet, PerformanceRunType runType)
		{
			// Each run type gets its own entry, but all three share one visibility flag. If
			// metrics are showing, choosing Fps hides them rather than switching to the Fps type.
			entrySet.AddActionEntry ("Performance/Toggle Metrics : " + runType, () => {
				ToggleMetrics (runType);
			});
		}

		private void ToggleMetrics (PerformanceRunType runType)
		{
			// The flag is flipped only after the dispatch, so a handler that reads it during the
			// dispatch still sees the old state.
			if (DebugConfig.PerformanceMetricsVisible) {
				HidePerformanceMetricsSignal.Dispatch ();
			} else {
				ShowPerformanceMetricsSignal.Dispatch (runType);
			}

			DebugConfig.PerformanceMetricsVisible = !DebugConfig.PerformanceMetricsVisible;
		}

		private void AddScreenMemoryUsageEntry (DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry ("Performance/Show Screenloader Info", () => ScreenLoaderInfoDebugViewController.CycleLevel ());
		}

		private void AddAsyncLoadDelayMenu (DebugMenuEntrySet entrySet)
		{
			entrySet.AddInfoEntry ("Performance/SetLoadDelay", () => string.Format ("Set Load Delay\n[{0}]", DebugConfig.AsyncLoadingDelayAmount));

			// Each delay is copied into the per-iteration local loadDelayAmount so that every
			// lambda keeps its own value. In C# the loop variable i is shared across iterations,
			// so reading loadDelays[i] inside the lambda would see the final i. Entries are keyed
			// 0 to 3 and labelled with their delay; for example, key 3 is labelled 3.
			List<float> loadDelays = new List<float> { 0.0f, 0.5f, 1.0f, 3.0f };
			for (int i = 0; i < loadDelays.Count; i++) {
				float loadDelayAmount = loadDelays [i];
				entrySet.AddActionEntry ("Performance/SetLoadDelay/" + i, loadDelayAmount.ToString (), () => DebugConfig.AsyncLoadingDelayAmount = loadDelayAmount);
			}
		}

		private void AddFpsEntries (DebugMenuEntrySet entrySet)
		{
			entrySet.AddInfoEntry ("Performance/MaxFPS", () => string.Format ("Max FPS\n[{0}]", UnityEngine.Application.targetFrameRate));
			// In Unity, -1 means the platform's default frame rate rather than a cap.
			AddFpsEntry (-1, entrySet);
			AddFpsEntry (10, entrySet);
			AddFpsEntry (15, entrySet);
			AddFpsEntry (30, entrySet);
			AddFpsEntry (60, entrySet);
		}

		private void AddFpsEntry (int fps, DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry ("Performance/MaxFPS/" + fps, () => {
                UnityEngine.Application.targetFrameRate = fps;
                // VSync is turned off because Unity ignores targetFrameRate while vSyncCount is
                // nonzero. Choosing a VSync entry afterwards makes the cap inactive again.
                QualitySettings.vSyncCount = 0;
			});
		}

		private void AddVSyncEntries (DebugMenuEntrySet entrySet)
		{
			entrySet.AddInfoEntry ("Performance/VSync", () => string.Format ("VSync\n[{0}]", QualitySettings.vSyncCount));
			entrySet.AddActionEntry ("Performance/VSync/0", "Off", () => QualitySettings.vSyncCount = 0);
			entrySet.AddActionEntry ("Performance/VSync/1", "On", () => QualitySettings.vSyncCount = 1);
			// A value of 2 means one frame every second vertical blank, for example 30 fps on a 60
			// Hz display.
			entrySet.AddActionEntry ("Performance/VSync/2", "2x", () => QualitySettings.vSyncCount = 2);
		}

		private void PrintTimedData ()
		{
			PrintAllTimings ();
			PrintTimingSteps ();
		}

		private void PrintAllTimings ()
		{
			// Serializes using the object's runtime type so the concrete timing type is written.
			// Each print overwrites the file of the same name in ExternalDataPath.
			string timings = JsonWrapper.SerializePretty (AutomationData.Timings.GetType (), AutomationData.Timings);
			string storedTimingsPath = Path.Combine (FilePaths.ExternalDataPath, "timings.json");
			File.WriteAllText (storedTimingsPath, timings);
			Logger.LogDebug ("COMMANDS", "Printed command timings to : " + storedTimingsPath);
		}

		private void PrintTimingSteps ()
		{
			string timings = JsonWrapper.SerializePretty (AutomationData.TimingSteps.GetType (), AutomationData.TimingSteps);
			string storedTimingsPath = Path.Combine (FilePaths.ExternalDataPath, "timing_steps.json");
			File.WriteAllText (storedTimingsPath, timings);
			Logger.LogDebug ("COMMANDS", "Printed timing steps to : " + storedTimingsPath);
		}

        private void BuildAndDispatchAutomatedGamePlay()
        {
            // Starts the automated run on a fixed node and progression and skips hero select; the
            // menu offers no way to change these ids.
            AutomationStartGameRequest startGameRequest = new AutomationStartGameRequest
            {
                NodeId = "AutoPlay_Node_Plants",
                ProgressionId = "AutomatedGameProgression",
                SkipHeroSelectScreen = true
            };

            PlayAutomatedGameSignal.Dispatch(startGameRequest);
        }

		private void AddMemoryMonitorEntries (DebugMenuEntrySet entrySet)
		{
			// Both data entries start from the current monitor and model values and write changes
			// back through the setters below.
			entrySet.AddFloatDataEntry (
                "Performance/Memory/Sampling Rate (s)", 
                MemoryMonitor.SamplingRateInSeconds, 
                1.0f, 
                SetMemoryMonitorSamplingRate, 
                false);

			entrySet.AddIntDataEntry (
                "Performance/Memory/Max Memory Threshold (MB)", 
                MemoryThresholdModel.ThresholdInMegabytes, 
                SetMaxMemoryThreshold, 
                false);

			entrySet.AddActionEntry ("Performance/Memory/ Start Monitoring", StartMonitoringMemorySignal.Dispatch);
			entrySet.AddActionEntry ("Performance/Memory/ Stop Monitoring", MemoryMonitor.Stop);

			entrySet.AddActionEntry ("Performance/Memory/ Hide Overlay", HideMemoryOverlaySignal.Dispatch);
			// Show Overlay dispatches the same signal used when memory exceeds the threshold, so
			// the real overlay path runs without high memory use.
			entrySet.AddActionEntry ("Performance/Memory/ Show Overlay", MaxMemoryReachedSignal.Dispatch);
		}

		private void SetMemoryMonitorSamplingRate (float samplingRateInSeconds)
		{
			MemoryMonitor.SamplingRateInSeconds = samplingRateInSeconds;
		}

		private void SetMaxMemoryThreshold (int megabytes)
		{
			MemoryThresholdModel.ThresholdInMegabytes = megabytes;
		}
	}
}
