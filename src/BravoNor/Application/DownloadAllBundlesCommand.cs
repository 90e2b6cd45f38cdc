/*
 * Runs the shared download gate for the "all_bundles" group, unless the stored mark shows that an
 * all-bundles download has already finished.
 */
#region Using Statements
using BravoNor.Common;
using BravoNor.ContentDelivery;
#endregion // Using Statements

namespace BravoNor.Application
{
    public class DownloadAllBundlesCommand : GateForDownloadCommand
    {
        protected override string BundleGroupName { get { return "all_bundles"; } }

        protected override void OnExecute()
        {
            // GateForDownloadCommand sets this mark after the all-bundles group completes. The
            // default of false makes a fresh install go through the gate.
            if(PlayerPrefs.GetBool("PassedDownloadAllBundlesMark", false))
            {
                Logger.LogVerbose("DOWNLOADS", "Skipping DownloadAllBundlesCommand since we completed the tutorial.");
                return;
            }
            base.OnExecute();
        }
    }
}
