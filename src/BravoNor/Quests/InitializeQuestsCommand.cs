/*
 * Starts quest handling: the store offer cache invalidator begins listening for quest changes,
 * then a quest sync is requested and run.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Store;
namespace BravoNor.Quests
{
	public class InitializeQuestsCommand : TimedCommand
	{
		[Inject]
		public ISyncCoordinator ServerSyncCoordinator { private get; set; }
		
		[Inject]
		public QuestBasedStoreOfferCacheInvalidator QuestBasedStoreOfferCacheInvalidator { private get; set; }
		
		public InitializeQuestsCommand()
		{
		}
		
		protected override void OnExecute()
		{
			// Listening starts first so that quest changes produced by the sync below can reach
			// the invalidator.
			QuestBasedStoreOfferCacheInvalidator.StartListeningForQuestChanges();
			ServerSyncCoordinator.RequestSyncLevel(SyncDataType.Quests, SyncLevelRequired.AlwaysTry, null);
			ServerSyncCoordinator.SyncData();
		}
	}
}
