/*
 * Defines the signal and command that write the performance cost report to disk. When the
 * perf-tracking define is enabled, the command builds the summary with HeroesPerfLogger from the
 * injected tracker. It then writes the summary to Logs/PerfCosts.txt under
 * FilePaths.PersistentDataPath, creating the folder first.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Performance;

namespace BravoNor.Application
{
	public class WritePerfLogsSignal : Signal
    {
    }

    public class WritePerfLogsCommand : HeroesCommand
    {
        public WritePerfLogsCommand()
        {
        }

        #region Injected Properties
        [Inject]
        public HeroesPerfLogger HeroesPerfLogger { private get; set; }

		[Inject]
		public PerfTracker PerfTracker { private get; set; }

		[Inject]
		public FileSystem FileSystem { private get; set; }

		[Inject]
		public FilePaths FilePaths { private get; set; }
		#endregion  // Injected Properties

		public override void Execute()
		{
			if (DefineReader.GetInstance().IsPerfTrackingEnabled())
			{
				HeroesPerfLogger heroesPerfLogger = HeroesPerfLogger;
				// The cast requires PerfTracker to be bound to a HeroesPerfTracker; any other
				// binding throws InvalidCastException.
				HeroesPerfTracker heroesPerfTracker = (HeroesPerfTracker)PerfTracker;
				var perfCostSummaryBuilder = heroesPerfLogger.GetCostSummaryLog(heroesPerfTracker);

				var perfCostFilePath = FilePaths.PersistentDataPath + "/Logs/PerfCosts.txt";
				var directory = FileSystem.GetDirectoryForFile(perfCostFilePath);
				FileSystem.CreateDirectory(directory);

				// Clears the read-only flag on an existing report so the write is not refused.
				if (FileSystem.FileExists(perfCostFilePath))
				{
					FileSystem.SetIsReadOnly(perfCostFilePath, false);
				}

				FileSystem.WriteAllTextToFile(perfCostFilePath, perfCostSummaryBuilder.ToString());
			}
		}
    }
}
