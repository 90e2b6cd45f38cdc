/*
 * Turns buff records from the engine into queued effect animations. A buff record is converted
 * through an animation event action. An attack or health buff expiration asks the target card's
 * view for a buff animation carrying only that stat's delta, with the other stat's delta passed as
 * zero.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class BuffRecordProcessor
    {
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }
        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }
        [Inject]
        public LocalCardChecker LocalCardChecker { private get; set; }
        [Inject]
        public AnimationEventActionFactory EventActionFactory { private get; set; }


        public virtual void ProcessRecord(BuffRecord record)
        {
            AnimationEventAction action = EventActionFactory.CreateCommand(record, null);
            EffectAnimationQueue.AddAnimation(action.CreateAnimationForRequiredEvent());
        }

        public virtual void ProcessRecord(AttackBuffExpirationRecord record)
        {
            CardView card = ViewMap.GetViewObject<CardView>(record.TargetId);
            // For example, an attack expiration with AttackDelta -2 yields an animation with
            // attack -2 and health 0.
            EffectAnimation animation = card.CreateBuffAnimation(EffectAnimationFactory, LocalCardChecker, record.AttackDelta, 0);
            EffectAnimationQueue.AddAnimation(animation);
        }

        public virtual void ProcessRecord(HealthBuffExpirationRecord record)
        {
            CardView card = ViewMap.GetViewObject<CardView>(record.TargetId);
            EffectAnimation animation = card.CreateBuffAnimation(EffectAnimationFactory, LocalCardChecker, 0, record.HealthDelta);
            EffectAnimationQueue.AddAnimation(animation);
        }
    }
}
