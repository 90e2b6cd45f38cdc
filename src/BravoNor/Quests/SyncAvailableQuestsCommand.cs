/*
 * Passes the injected SyncRequest to the quest provider, which decides when to complete it.
 * NullQuestProvider completes it at once with success.
 */
using BravoNor.Application;
using BravoNor.Identity;
using BravoNor.Quests;
namespace BravoNor.Quests
{
	public class SyncAvailableQuestsCommand : TimedCommand
	{
		[Inject]
		public SyncRequest SyncRequest { private get; set; }
		
		[Inject]
		public QuestProvider QuestProvider { private get; set; }
		
		public SyncAvailableQuestsCommand()
		{
		}
		
		protected override void OnExecute()
		{
			QuestProvider.LoadAvailableQuestsAndSync(SyncRequest);
		}
	}
}
