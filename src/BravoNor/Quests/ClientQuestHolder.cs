/*
 * Holds the client's current quest list and the set of completed hero chains. These feed hero and
 * non-hero lookups and a three-way chain status per hero. CompletedHeroChains can be changed only
 * by replacing it wholesale through SetCompletedHeroChains.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
	public class ClientQuestHolder
	{
		public readonly List<ClientQuestData> Quests = new List<ClientQuestData>();
		readonly List<string> CompletedHeroChains = new List<string>();

		/// <summary>
		/// Replaces the whole set, so chains left out of the new sequence are no longer counted as
		/// complete.
		/// </summary>
		public virtual void SetCompletedHeroChains (IEnumerable<string> completedChains)
		{
			CompletedHeroChains.Clear ();
			CompletedHeroChains.AddRange (completedChains);
		}

        public virtual List<string> GetActiveHeroQuests ()
        {
            var heroQuests = new List<string> ();
			foreach (var clientQuestData in Quests)
			{
				if (clientQuestData.QuestType == QuestType.Hero)
				{
					heroQuests.Add (clientQuestData.Id);
				}
			}
            return heroQuests;
        }
        
        public virtual List<string> GetActiveNonHeroQuests ()
        {
            var nonHeroQuests = new List<string>();
            foreach (var clientQuestData in Quests)
            {
                if (clientQuestData.QuestType != QuestType.Hero)
                {
                    nonHeroQuests.Add (clientQuestData.Id);
                }
            }
            return nonHeroQuests;
        }

		/// <summary>
		/// Matches on AssociatedHeroId alone, whatever the QuestType, and returns the first match
		/// or null.
		/// </summary>
		public virtual string GetActiveHeroQuest (string heroId)
		{
			foreach (var clientQuestData in Quests)
			{
				if (clientQuestData.AssociatedHeroId == heroId)
				{
					return clientQuestData.Id;
				}
			}
			return null;
		}

		/// <summary>
		/// An active quest takes precedence over a completed chain. A hero with both reports
		/// InProgress; a hero with neither reports Locked.
		/// </summary>
		public virtual QuestChainStatus GetHeroChainStatus (string heroId)
		{
			if (GetActiveHeroQuest (heroId) != null)
			{
				return QuestChainStatus.InProgress;
			}

			if (CompletedHeroChains.Contains (heroId))
			{
				return QuestChainStatus.Complete;
			}

			return QuestChainStatus.Locked;
		}
	}
}
