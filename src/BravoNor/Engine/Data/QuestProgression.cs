/*
 * One quest's client-side progress: its quest data, per-event progress, current state and whether
 * its reward has been shown.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]
    public class QuestProgression
    {
        /// <summary>
        /// Each alias shares a value with one of the five base states, so aliases compare equal to
        /// it; for example Claimed == Complete, and parsing the name "Claimed" gives Complete.
        /// ToString on a shared value may return any name that carries that value.
        /// </summary>
        public enum ProgressionState
        {
            New,
            InProgress,
            PendingTurnIn,
            Complete,
            Progressed,
            // Names the client reads and writes for the same five states.
            None = New,
            NotStarted = New,
            NotReceived = New,
            LockedInProgress = InProgress,
            PartiallyCompleted = Progressed,
            ResetNeeded = InProgress,
            ViewedPopup = InProgress,
            ReadyForCompletion = PendingTurnIn,
            UnTurnedIn = PendingTurnIn,
            READY_FOR_TURN_IN = PendingTurnIn,
            Completed = PendingTurnIn,
            QUEST_COMPLETE = Complete,
            Redeemed = Complete,
            Claimed = Complete,
            Invalidated = Progressed
        }
        /// <summary>
        /// Starts null, so a new progression has no quest data until it is assigned.
        /// </summary>
        public ClientQuestData QuestData = null;
        public List<QuestEventProgression> EventProgressions = new List<QuestEventProgression>();
        public ProgressionState State = ProgressionState.New;
        public bool RewardDisplayed = false;
    }
}
