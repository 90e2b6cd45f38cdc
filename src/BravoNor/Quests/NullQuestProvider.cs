/*
 * QuestProvider with no quests. Every query reports nothing (false, zero, an empty list or an
 * empty reward), and every action and debug cheat does nothing. LoadAvailableQuestsAndSync
 * completes its request right away.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;

namespace BravoNor.Quests
{
	public class NullQuestProvider : QuestProvider
	{
		public bool IsRefreshing
		{
			get
			{
				return false;
			}
		}

		public bool IsRequesting
		{
			get
			{
				return false;
			}
		}

		public bool RecentError
		{
			get
			{
				return false;
			}
		}

		public NullQuestProvider()
		{
		}

		public void LoadAvailableQuestsAndSync(SyncRequest syncRequest)
		{
			// No quests to sync: the request is done at once, so a sync that waits on it ends.
			syncRequest.OnCompletion(true);
		}

		public void RefreshQuest(string questId)
		{
		}

		public void HaltScheduledResync()
		{
		}

		public List<string> GetActiveQuests()
		{
			// A new list is built on each call, so a caller may change it without affecting later
			// calls.
			return new List<string>();
		}

		public QuestReward GetQuestReward(string questId)
		{
			// An empty reward object rather than null, so callers can read it without a null
			// check.
			return new QuestReward();
		}

		public bool CanRefresh(string questId)
		{
			return false;
		}

		public bool TurnInPendingQuests()
		{
			return false;
		}

		public void DebugCheatEnableRefresh()
		{
		}

		public void DebugCheatQueueFeatureUnlockQuest(string questId)
		{
		}

		public void CheckForServerUpdate()
		{
		}

		public int GetDisplayedQuestsCount()
		{
			return 0;
		}

		public void DebugCheatAssignQuest(string questId)
		{
		}

		public void DebugCheatSetNextAvailableMinutes(int minutesTillNext, System.Action<ServerErrorResponseDto> onErrorResponse)
		{
		}
	}
}
