/*
 * Checks each game effect against a list of constraints and, when all of them pass, reports
 * progress for every quest event the processor was built with. Constraints are added after
 * construction. The increment is computed once for each matching effect and sent with each event.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Quests.QuestConstraints;
namespace BravoNor.Quests
{
    public class QuestProcessor
    {
        private readonly QuestIncrementGetter IncrementGetter;
        private readonly List<QuestConstraint> Constraints;
        private readonly List<QuestEventConfig> QuestEvents;
        private readonly RecordQuestProgressSignal RecordQuestProgressSignal;

        public QuestProcessor(List<QuestEventConfig> questEvents, QuestIncrementGetter incrementGetter, RecordQuestProgressSignal recordQuestProgressSignal)
        {
            QuestEvents = questEvents;
            IncrementGetter = incrementGetter;
            RecordQuestProgressSignal = recordQuestProgressSignal;
            Constraints = new List<QuestConstraint>();
        }

        public void AddConstraint(QuestConstraint constraint)
        {
            Constraints.Add(constraint);
        }

        public void ProcessEffect(Effect effect)
        {
            var willMarkProgress = ShouldMarkProgress(effect);
            if (willMarkProgress)
            {
                RecordProgress(effect);
            }
        }

        bool ShouldMarkProgress(Effect effect)
        {
            // Stops at the first unmet constraint. With no constraints every effect counts as
            // progress.
            foreach (var constraint in Constraints)
            {
                var isMet = constraint.IsMet(effect);
                if (!isMet)
                {
                    return false;
                }
            }
            return true;
        }

        void RecordProgress(Effect effect)
        {
            var increment = IncrementGetter.GetIncrement(effect);
            // For example, with two quest events and an increment of 3, the signal is dispatched
            // twice, each time with 3.
            foreach (var questEvent in QuestEvents)
            {
                RecordQuestProgressSignal.Dispatch(questEvent, increment);
            }
        }
    }
}
