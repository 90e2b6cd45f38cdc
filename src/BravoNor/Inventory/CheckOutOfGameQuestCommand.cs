/*
 * Advances active quests from events that happen outside a match. Nothing happens until an
 * identity exists. For each active quest that QuestProgressUtils lets progress, every quest event
 * of type T that also passes AdditionalClauses gets progress recorded and a completion check.
 * Subclasses change only the filter and the step size.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Identity;
using BravoNor.Quests;

namespace BravoNor.Inventory
{
	public class CheckOutOfGameQuestCommand<T> : HeroesCommand where T : QuestEventConfig
	{
		[Inject]
		public QuestDataService QuestDataService { private get; set; }

		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public CheckQuestCompletionSignal CheckQuestCompletionSignal { private get; set; }

		[Inject]
		public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

		[Inject]
		public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }

		public override void Execute()
		{
			if (!IdentityProvider.HasIdentity())
			{
				return;
			}

            List<string> activeQuests = QuestProvider.GetActiveQuests();
			foreach (var questId in activeQuests)
			{
                // The quest config is fetched before the CanProgress test, so every active id must
                // resolve in QuestDataService.
                var quest = QuestDataService.GetQuest(questId);
                if (!QuestProgressUtils.CanProgress(questId))
				{
					continue;
				}

				var questEvents = quest.QuestEvents;
				foreach (var questEvent in questEvents)
				{
					// Events of other config types are skipped here, so subclasses see only T
					// instances.
					T tQuestEvent = questEvent as T;
					if (tQuestEvent != null && AdditionalClauses(questEvent))
					{
						// Progress is recorded before the completion check so that the check sees
						// the new count.
						RecordQuestProgressSignal.Dispatch(questEvent, GetQuestIncrement());
						CheckQuestCompletionSignal.Dispatch(questEvent.QuestId, false);
					}
				}
			}
		}

		/// <summary>
		/// Default accepts every event of type T; subclasses add narrower conditions.
		/// </summary>
		protected virtual bool AdditionalClauses(QuestEventConfig questEvent)
		{
			return true;
		}

		/// <summary>
		/// Default step of one per triggering action.
		/// </summary>
		protected virtual int GetQuestIncrement()
		{
			return 1;
		}
	}
}
