/*
 * Records the last used app version as a crash report key and writes it to the debug log under the
 * "METRICS" channel. It runs when the sealed TimedCommand.Execute calls OnExecute.
 */
using BravoNor.Crashlytics;
using BravoNor.Engine;

namespace BravoNor.Application
{
    public class ReportLastUsedAppVersionToCrashlyticsCommand : TimedCommand
    {
        private readonly AppVersionTracker VersionTracker;
        private readonly CrashReportEnhancer CrashReportEnhancer;
        private readonly ChannelLogger Logger;

        /// <summary>
        /// Dependencies arrive through this constructor, marked Construct, rather than through
        /// injected properties.
        /// </summary>
        [Construct]
        public ReportLastUsedAppVersionToCrashlyticsCommand(
            AppVersionTracker versionTracker,
            CrashReportEnhancer crashReportEnhancer,
            ChannelLogger logger)
        {
            VersionTracker = versionTracker;
            CrashReportEnhancer = crashReportEnhancer;
            Logger = logger;
        }

        protected override void OnExecute()
        {
            string lastUsedAppVersion = VersionTracker.GetLastUsedAppVersion();

            // Crash reports show the value under the key "LastPlayedAppVersion".
            CrashReportEnhancer.SetKeyValue("LastPlayedAppVersion", lastUsedAppVersion);

            Logger.LogDebug("METRICS", $"Last version used was: {lastUsedAppVersion}");
        }
    }
}
