/*
 * Builds the event actions behind a herald. One draw-cards action covers all draw records and is
 * tagged with the Herald draw animation type. One child action is created per herald record, each
 * using the shared full-damage record data provider. CreateChildActions must run before
 * CreateCommonTargetReactionAnimation, which reads both. The resulting HeraldAnimation takes its
 * draw animation from the draw action, and each herald child is that action's target reaction for
 * its own event type.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class HeraldEventAction : VisualEffectEventAction
    {
        private readonly List<AnimationEventAction> HeraldActions = new List<AnimationEventAction>();
        private DrawAllCardsEventAction DrawCardsAction;

        public void CreateChildActions(AnimationEventActionFactory actionFactory, SortedTriggeredEffectRecords records)
        {
            CreateDrawAction(actionFactory, records);
            CreateHeraldActions(actionFactory, records);
        }

        private void CreateHeraldActions(AnimationEventActionFactory actionFactory, SortedTriggeredEffectRecords records)
        {
            foreach (var record in records.HeraldRecords)
            {
                RecordDataProvider dataProvider = FullDamageRecordDataProvider.GetInstance();
                var command = actionFactory.CreateCommand(record, dataProvider);
                HeraldActions.Add(command);
            }
        }

        private void CreateDrawAction(AnimationEventActionFactory actionFactory, SortedTriggeredEffectRecords records)
        {
            DrawCardsAction = actionFactory.CreateCommandForDrawCardRecords(records.DrawCardRecords);
            DrawCardsAction.AnimationType = DrawAnimationType.Herald;
        }

        /// <summary>
        /// Only the herald child actions are checked; the draw action is never reported as
        /// contained.
        /// </summary>
        public bool ContainsAction(AnimationEventAction action)
        {
            return HeraldActions.Contains(action);
        }

        public override EffectAnimation CreateCommonTargetReactionAnimation()
        {
            var animation = AnimationFactory.CreateEffectAnimation<HeraldAnimation>();
            animation.DrawAnimation = DrawCardsAction.CreateDrawAnimation();
            foreach (var action in HeraldActions)
            {
                var effectType = action.EventData.EventType;
                var childAnimation = action.CreateTargetReactionAnimation(effectType);
                animation.HeraldAnimations.Add(childAnimation);
            }
            return animation;
        }
    }
}
