/*
 * Defines the signal and command that start memory monitoring. The command acts only when the
 * MonitorMemory throttle is enabled. It then sets the default threshold from the Gats client,
 * makes the max-memory view controller listen, and starts the monitor, in that order; otherwise it
 * does nothing.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Cheats
{
	public class StartMonitoringMemorySignal : Signal
	{
	}

	public class StartMonitoringMemoryCommand : TimedCommand
	{
		[Inject]
		public ThrottleLookup Throttles { private get; set; }

		[Inject]
		public MemoryMonitor Monitor { private get; set; }

		[Inject]
		public MaxMemoryReachedViewController ViewController { private get; set; }

		[Inject]
		public MaxMemoryThresholdModel MemoryThreshold { private get; set; }

		[Inject]
		public GatsClientInterface Gats { private get; set; }

		protected override void OnExecute()
		{
			var memoryMonitoringEnabled = Throttles.IsThrottleEnabled(GatsFeatureToggleKeys.MonitorMemory);
			if (memoryMonitoringEnabled)
			{
				MemoryThreshold.SetDefaultThreshold(Gats);

				ViewController.StartListening();
				Monitor.Start();
			}
		}
	}
}
