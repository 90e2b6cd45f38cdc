/*
 * Turns a PlayEnvironmentRecord into a reveal-environment effect animation. It copies the record's
 * fields into RevealEnvironmentParameters, lets the hand view holding the card build the
 * animation, and adds it to the animation queue.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class PlayEnvironmentRecordProcessor
    {
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        public void ProcessRecord(PlayEnvironmentRecord record)
        {
            HandView handView = ViewMap.GetViewObject<HandView>(record.HandId);

            // The record's lane id becomes the TargetId of the reveal.
            RevealEnvironmentParameters parameters = new RevealEnvironmentParameters
            {
                CardId = record.CardId,
                HandId = record.HandId,
                TargetId = record.LaneId,
                OverwrittenEnvironmentId = record.OverwrittenEnvironmentId,
                IsCancelledOut = record.IsCancelledOut
            };

            EffectAnimation revealEnvironmentAnimation = handView.CreateRevealEnvironmentEffectAnimation(AnimationFactory, parameters);
            AnimationQueue.AddAnimation(revealEnvironmentAnimation);
        }
    }
}
