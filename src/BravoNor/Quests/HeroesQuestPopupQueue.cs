/*
 * Orders quest popups with two FIFO queues so that popups for new quests wait behind all other
 * popups. QueuePopup files New and HeroNew configs in one queue and every other type, completions
 * included, in the other; Pop drains the progress queue first and returns null when both are
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Quests
{
	/// <summary>
	/// Data for one popup: the type picks the hero or normal layout in the factory, and
	/// InitialProgress and FinalProgress bound the progress animation.
	/// </summary>
	public class QuestPopupConfig
	{
		public string QuestId;
		public QuestPopupTypeViewArg.QuestPopupType QuestPopupType;
		/// <summary>
		/// Read by the factory only for hero popup types.
		/// </summary>
		public HeroQuestChainProgress HeroQuestChainProgress;
		public bool TapToContinue;
		public int InitialProgress;
		public int FinalProgress;
		public int GoalProgress;
		public Engine.Data.QuestReward Reward;
	}

    public class HeroesQuestPopupQueue : QuestPopupQueue
    {
        readonly Queue<QuestPopupConfig> ProgressPopups = new Queue<QuestPopupConfig>();
        readonly Queue<QuestPopupConfig> NewQuestPopups = new Queue<QuestPopupConfig>();

        public void QueuePopup(QuestPopupConfig config)
        {
            var queue = GetQueueForConfig(config);
            queue.Enqueue(config);
        }

        public bool IsEmpty()
        {
            return ProgressPopups.Count == 0 && NewQuestPopups.Count == 0;
        }

        /// <summary>
        /// For example, queuing New A, Progress B and Completed C in that order makes Pop return B,
        /// then C, then A, then null.
        /// </summary>
        public QuestPopupConfig Pop()
        {
            if (ProgressPopups.Count > 0)
            {
                return ProgressPopups.Dequeue();
            }

            if (NewQuestPopups.Count > 0)
            {
                return NewQuestPopups.Dequeue();
            }
            return null;
        }

        public void Clear()
        {
            ProgressPopups.Clear();
            NewQuestPopups.Clear();
        }

        Queue<QuestPopupConfig> GetQueueForConfig(QuestPopupConfig config)
        {
            switch (config.QuestPopupType)
            {
                case QuestPopupTypeViewArg.QuestPopupType.New:
                case QuestPopupTypeViewArg.QuestPopupType.HeroNew:
                    return NewQuestPopups;
                default:
                    return ProgressPopups;
            }
        }
    }
}
