/*
 * Builds quest constraints from a constraint type and its data items. The public method picks a
 * constraint class by type, then adds each data item in enumeration order. The Source, Target and
 * EffectEntitySource types share one path that takes an entity getter for the type and the
 * GameModel from the injection binder.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Quests.QuestConstraints;
using strange.extensions.injector.api;

namespace BravoNor.Quests
{
    public class QuestConstraintFactory
    {
        [Inject]
        public EntityGetterFactory EntityGetterFactory { get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        /// <summary>
        /// An empty data list yields a constraint with no data added.
        /// </summary>
        public QuestConstraint CreateConstraint(QuestConstraintType type, IEnumerable<QuestConstraintData> constraintDataList)
        {
            var constraint = CreateConstraint(type);
            foreach (var constraintData in constraintDataList)
            {
                constraint.AddConstraintData(constraintData);
            }
            return constraint;
        }

        QuestConstraint CreateConstraint(QuestConstraintType type)
        {
            QuestConstraint constraint;
            switch (type)
            {
                case QuestConstraintType.Source:
                case QuestConstraintType.Target:
                case QuestConstraintType.EffectEntitySource:
                    constraint = CreateEntityQueryConstraint(type);
                    break;
                case QuestConstraintType.Trigger:
                    constraint = new EffectConstraint();
                    break;
                case QuestConstraintType.GameState:
                    constraint = new GameStateConstraint(Binder);
                    break;
                default:
                    // An unmapped type is logged and gets a NullQuestConstraint instead of
                    // throwing, so building the remaining constraints goes on.
                    Logger.LogError("QUESTS", "No constraint mapped for " + type);
                    constraint = new NullQuestConstraint();
                    break;
            }
            return constraint;
        }

        QuestConstraint CreateEntityQueryConstraint(QuestConstraintType constraintType)
        {
            var getter = EntityGetterFactory.GetProvider(constraintType);
            // The GameModel is resolved when the constraint is created, so each entity constraint
            // keeps the instance bound at that time.
            var outerConstraint = new EntityConstraint(getter, Instances, Binder.GetInstance<GameModel>());
            return outerConstraint;
        }
    }
}
