/*
 * Builds a QuestProcessor from a quest definition. The incrementer comes from the definition's
 * incrementer data, and the quest events come from its converted config. Every recorded increment
 * goes out through the injected RecordQuestProgressSignal. Each entry of the definition's
 * constraint map then adds one constraint.
 */
using System.Collections.Generic;
using BravoNor.Quests.QuestConstraints;
namespace BravoNor.Quests
{
    public class QuestProcessorFactory
    {
        [Inject]
        public QuestConstraintFactory ConstraintFactory { private get; set; }
        [Inject]
        public QuestIncrementerFactory IncrementerFactory { private get; set; }
        [Inject]
        public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }

        /// <summary>
        /// questId is not used here. Each constraint type key gets one constraint built from all of
        /// its data entries.
        /// </summary>
        public QuestProcessor CreateQuestProcessor(string questId, QuestDefinition quest)
        {
            var incrementer = IncrementerFactory.CreateIncrementer(quest.Incrementer);
            var processor = new QuestProcessor(quest.ToQuestConfig().QuestEvents, incrementer, RecordQuestProgressSignal);

            // Constraints are added before the processor is returned; ShouldMarkProgress checks
            // whatever list it holds, so an empty map yields a processor that counts every effect.
            foreach (var constraintMap in quest.Constraints)
            {
                AddConstraint(constraintMap.Key, constraintMap.Value, processor);
            }

            return processor;
        }

        void AddConstraint(QuestConstraintType constraintType, IEnumerable<QuestConstraintData> constraintList, QuestProcessor processor)
        {
            var constraint = ConstraintFactory.CreateConstraint(constraintType, constraintList);
            processor.AddConstraint(constraint);
        }
    }
}
