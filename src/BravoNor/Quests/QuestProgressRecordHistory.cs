/*
 * Records each quest's change from an initial to a final state and progress amount, and condenses
 * them per quest. HeroesQuestProgressRecordHistory appends records in call order, logs each one,
 * hands out its live list and empties it on Clear. QuestProgressRecordHistoryProcessor takes such
 * a list and returns new records, one per quest id, spanning from the first record's initial
 * values to the last record's final ones.
 */
using BravoNor.Engine;
using BravoNor.Engine.Data;
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public class QuestProgressRecord
    {
        public string QuestId;
        public string HeroIdIfHeroQuest;
        public QuestProgression.ProgressionState InitialState;
        public int InitialProgressAmount;
        public QuestProgression.ProgressionState FinalState;
        public int FinalProgressAmount;
        public int TotalProgressRequiredToComplete;
        public QuestReward QuestReward;

		public QuestProgressRecord() 
        { }

		/// <summary>
		/// TotalProgressRequiredToComplete and QuestReward are left out of this text.
		/// </summary>
		public override string ToString()
		{
			return string.Format(
				"QuestProgressRecord [QuestId = '{0}', HeroIdIfHeroQuest = '{1}', InitialState = '{2}', InitialProgressAmount = '{3}', FinalState = '{4}', FinalProgressAmount = '{5}']",
				QuestId, HeroIdIfHeroQuest, InitialState, InitialProgressAmount, FinalState, FinalProgressAmount);
		}
    }

    public class HeroesQuestProgressRecordHistory : QuestProgressRecordHistory
    {
        public HeroesQuestProgressRecordHistory()
        { }

        [Inject]
        public ChannelLogger ChannelLogger
        { private get; set; }
        
        /// <summary>
        /// Held in memory only and grows until Clear is called.
        /// </summary>
        private readonly List<QuestProgressRecord> Records = new List<QuestProgressRecord>();

        public void AddRecord
        (
            string questId,
            string heroIdIfHeroQuest,
            QuestProgression.ProgressionState initialState,
            int initialProgress,
            QuestProgression.ProgressionState finalState,
            int finalProgress,
            int totalProgressRequiredToComplete,
            QuestReward questReward
        )
        {
            Records.Add(new QuestProgressRecord
            {
                QuestId = questId,
                HeroIdIfHeroQuest = heroIdIfHeroQuest,
                InitialState = initialState,
                InitialProgressAmount = initialProgress,
                FinalState = finalState,
                FinalProgressAmount = finalProgress,
                TotalProgressRequiredToComplete = totalProgressRequiredToComplete,
                QuestReward = questReward
            });
            // The message is built inside a lambda, so formatting the newest record happens only
            // if the logger invokes it.
            ChannelLogger.LogDebug("QUESTS", () => "QuestProgressRecordHistory.AddRecord: " + Records[Records.Count - 1]);
        }

		/// <summary>
		/// Returns the live list, not a copy: a later Clear also empties any list a caller kept.
		/// </summary>
		public List<QuestProgressRecord> GetRecordList()
		{
			return Records;
		}

		public void Clear()
		{
			Records.Clear();
		}
    }

    public interface QuestProgressRecordHistory
    {
		void AddRecord
		(
			string questId,  
			string heroIdIfHeroQuest, 
			QuestProgression.ProgressionState initialState, 
			int initialProgress, 
			QuestProgression.ProgressionState finalState, 
			int finalProgress,
			int totalProgressRequiredToComplete,
			QuestReward questReward
		);
		List<QuestProgressRecord> GetRecordList();
		void Clear();
	}

    //Class used to condense quest progress records into single progress record for any matching quests
    public class QuestProgressRecordHistoryProcessor
    {
        public QuestProgressRecordHistoryProcessor()
        { }

        [Inject]
        public ChannelLogger ChannelLogger
        { private get; set; }

        /// <summary>
        /// One record per quest, in the order each quest first appears, running from its first
        /// record's initial values to its last record's final ones.
        /// </summary>
        public List<QuestProgressRecord> GenerateCondensedRecordList(List<QuestProgressRecord> fullRecordList)
        {
            List<QuestProgressRecord> condensedList = new List<QuestProgressRecord>();
            // Indices already merged into an earlier record; the outer loop and later scans skip
            // them so no record is counted twice.
            HashSet<int> consumedRecordIndices = new HashSet<int>();
            for (int i = 0; i < fullRecordList.Count; i++)
            {
                if (!consumedRecordIndices.Contains(i))
                {
                    CondenseMatchingRecords(fullRecordList, i, condensedList, consumedRecordIndices);
                }
            }
            return condensedList;
        }

        /// <summary>
        /// Builds a copy so the input records stay unchanged, then merges every later unconsumed
        /// record with the same id. Example: A 0→3, B 0→1, A 3→5 yields A 0→5 followed by B 0→1.
        /// </summary>
        private void CondenseMatchingRecords
        (
            List<QuestProgressRecord> fullRecordList, 
            int firstRecordIndex, 
            List<QuestProgressRecord> condensedList, 
            HashSet<int> consumedRecordIndices
        )
        {
            QuestProgressRecord firstRecord = fullRecordList[firstRecordIndex];
            QuestProgressRecord emittedRecord = new QuestProgressRecord
            {
                QuestId = firstRecord.QuestId,
                HeroIdIfHeroQuest = firstRecord.HeroIdIfHeroQuest,
                InitialState = firstRecord.InitialState,
                FinalState = firstRecord.FinalState,
                InitialProgressAmount = firstRecord.InitialProgressAmount,
                FinalProgressAmount = firstRecord.FinalProgressAmount,
                TotalProgressRequiredToComplete = firstRecord.TotalProgressRequiredToComplete,
                QuestReward = firstRecord.QuestReward
            };
            for (int i = firstRecordIndex + 1; i < fullRecordList.Count; i++)
            {
                if (consumedRecordIndices.Contains(i))
                {
                    continue;
                }
                QuestProgressRecord nextRecord = fullRecordList[i];
                if (RecordsMatch(emittedRecord, nextRecord))
                {
                    MergeSecondIntoFirst(emittedRecord, nextRecord);
                    consumedRecordIndices.Add(i);
                }
            }
            condensedList.Add(emittedRecord);
        }

        /// <summary>
        /// Only QuestId is compared, so records with different hero ids but the same quest id
        /// merge, keeping the first record's hero id.
        /// </summary>
        private bool RecordsMatch(QuestProgressRecord a, QuestProgressRecord b)
            { return a.QuestId == b.QuestId; }

        private void MergeSecondIntoFirst(QuestProgressRecord emittedRecord,  QuestProgressRecord nextRecord)
        {
            // A gap is logged but the merge still goes ahead: first final 3 and next initial 4
            // warn, then take the next record's final values.
            if (emittedRecord.FinalProgressAmount != nextRecord.InitialProgressAmount)
            {
                ChannelLogger.LogWarning("QUESTS",
                    "QuestProgressRecordHistoryProcessor.MergeSecondIntoFirst, first record final state does not match next record initial state! First.FinalProgress: "
                    + emittedRecord.FinalProgressAmount + " -> Second.InitialProgress: " + nextRecord.InitialProgressAmount);
            }
            // Initial values, required total and reward stay as the first record set them.
            emittedRecord.FinalProgressAmount = nextRecord.FinalProgressAmount;
            emittedRecord.FinalState = nextRecord.FinalState;
        }
    }
}
