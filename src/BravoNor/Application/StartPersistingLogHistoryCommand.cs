/*
 * Starts persisting the log history, after clearing old logs, only in debug builds where neither
 * performance tracking nor profiling is on.
 */
using BravoNor.Common;

namespace BravoNor.Application
{
    public class StartPersistingLogHistoryCommand : HeroesCommand
    {
        public StartPersistingLogHistoryCommand()
        { }

        [Inject]
        public DefineReader Defines { private get; set; }

        [Inject]
        public LogHistoryController LogStarter { private get; set; }

        [Inject]
        public LogHistoryCleaner LogCleaner { private get; set; }


        public override void Execute()
        {
            var shouldPersistLogHistory = ShouldPersistLogHistory();
            if (shouldPersistLogHistory)
            {
                // Old logs are cleaned before the controller starts, so the cleanup runs before
                // any new history is written.
                LogCleaner.CleanOutOldLogs();
                LogStarter.Start();
            }
        }

        private bool ShouldPersistLogHistory()
        {
            // Performance tracking and profiling each turn persistence off, even in a debug build.
            if (Defines.IsPerfTrackingEnabled())
            {
                return false;
            }

            if (Defines.IsProfiling())
            {
                return false;
            }

            return Defines.IsDebug();
        }
    }
}
