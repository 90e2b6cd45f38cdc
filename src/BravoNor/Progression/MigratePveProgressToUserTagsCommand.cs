/*
 * Moves PvE win and loss counts from the old local progress file into PvEProgressTracker,
 * replaying each win and loss as a separate tracker call. If the file is missing it only logs and
 * returns. Otherwise it saves the tracker, logs its contents, deletes the local file, and then
 * requests and runs a server sync of user data.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Progression
{
    public class MigratePveProgressToUserTagsCommand : strange.extensions.command.impl.Command
    {
	    [Inject]
	    public LocalPvEProgressPersister LocalPvEProgressPersister { private get; set; }

	    [Inject]
	    public PvEProgressTracker PvEProgressTracker { private get; set; }

	    [Inject]
	    public ISyncCoordinator ServerSyncCoordinator { private get; set; }

	    [Inject]
	    public ChannelLogger ChannelLogger { private get; set; }

		public override void Execute()
		{
			ChannelLogger.LogDebug("PERSISTENCE",
				"[MigratePveProgressToUserTagsCommand Execute] Start");

			// Once the file has been deleted, later runs stop here.
			if (!LocalPvEProgressPersister.FileExists())
		    {
				ChannelLogger.LogDebug("PERSISTENCE",
					"[MigratePveProgressToUserTagsCommand Execute] No local PvE progress file to migrate");
			    return;
		    }

			ChannelLogger.LogDebug("PERSISTENCE",
				"[MigratePveProgressToUserTagsCommand Execute] Local PvE progress file exists");

			var localPveProgress = LocalPvEProgressPersister.LoadOrCreate();
				
			ChannelLogger.LogDebug("PERSISTENCE",
				string.Format("[MigratePveProgressToUserTagsCommand Execute] PVE progress to migrate: {0}", localPveProgress));

		    // The outer records are keyed by progression node and the inner ones by level. Both
		    // keys are passed to the tracker as they are.
		    foreach (var progressionNode in localPveProgress.ProgressionNodeRecords)
		    {
			    // Null nodes, null level maps and null level records are skipped, so partly empty
			    // files still migrate.
			    if (progressionNode.Value == null || progressionNode.Value.NodeRecords == null)
			    {
				    continue;
			    }

			    foreach (var levelRecord in progressionNode.Value.NodeRecords)
			    {
				    if (levelRecord.Value == null)
				    {
					    continue;
				    }

				    var numWins = levelRecord.Value.Wins;
				    // Counts are replayed one call at a time. For example, Wins 3 and Losses 1
				    // gives three RecordWin calls and then one RecordLoss. A count of zero or less
				    // records nothing.
				    for (int i = 0; i < numWins; i++)
				    {
				    	PvEProgressTracker.RecordWin(progressionNode.Key, levelRecord.Key);
				    }

				    numWins = levelRecord.Value.Losses;
				    for (int i = 0; i < numWins; i++)
				    {
				    	PvEProgressTracker.RecordLoss(progressionNode.Key, levelRecord.Key);
				    }
			    }
		    }

			ChannelLogger.LogDebug("PERSISTENCE",
				"[MigratePveProgressToUserTagsCommand Execute] PVE progress has been migrated to PveProgressTracker, saving...");

			// The tracker is saved before the local file is deleted, so the progress is written
			// elsewhere before its only local copy is removed.
			PvEProgressTracker.Save();
			PvEProgressTracker.DumpProgressToLog();

		    ChannelLogger.LogDebug("PERSISTENCE",
			    "[MigratePveProgressToUserTagsCommand Execute] Saved, deleting local file...");
		    LocalPvEProgressPersister.Delete();

		    ChannelLogger.LogDebug("PERSISTENCE",
			    "[MigratePveProgressToUserTagsCommand Execute] Local file deleted, requesting sync to save progression data to the server...");
		    // The user data sync is marked AlwaysTry, and SyncData below then runs it.
		    ServerSyncCoordinator.RequestSyncLevel(
			    SyncDataType.User,
			    SyncLevelRequired.AlwaysTry,
			    null);

		    ChannelLogger.LogDebug("PERSISTENCE",
			    "[MigratePveProgressToUserTagsCommand Execute] Sync requested, running sync...");

		    ServerSyncCoordinator.SyncData();

		    ChannelLogger.LogDebug("PERSISTENCE",
			    "[MigratePveProgressToUserTagsCommand Execute] Finished");
		}
	}
}
