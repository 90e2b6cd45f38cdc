using System.Collections.Generic;
using BravoNor.Engine.Data;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]
    public class QuestProgression
    {
        /// <summary>
        /// Lifecycle states for a quest, from New through PendingTurnIn to Complete or Progressed.
        /// </summary>
        public enum ProgressionState
        {
            New,
            InProgress,
            PendingTurnIn,
            Complete,
            Progressed
        }
        public ClientQuestData QuestData = null;
        public List<QuestEventProgression> EventProgressions = new List<QuestEventProgression>();
        public ProgressionState State = ProgressionState.New;
        public bool RewardDisplayed = false;
    }
}
