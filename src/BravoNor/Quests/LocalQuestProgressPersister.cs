/*
 * Three identity-based persisters of QuestProgress that differ only in the file name each returns,
 * which keeps their three stores separate.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;
using strange.extensions.context.impl;

namespace BravoNor.Quests
{
	public class LocalQuestProgressPersister : AbstractIdentityBasedPersister<QuestProgress>{
		protected override string GetFileName()
		{
			return "QuestProgress";
		}
	}
	
	public class LocalQuestProgressDeltaPersister : AbstractIdentityBasedPersister<QuestProgress>{
		protected override string GetFileName()
		{
			return "QuestProgressDelta";
		}
	}
	
	public class LocalQuestProgressSyncPersister : AbstractIdentityBasedPersister<QuestProgress>{
		protected override string GetFileName()
		{
			return "QuestProgressSyncInProgress";
		}
	}
}
