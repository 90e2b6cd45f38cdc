/*
 * Handles a superblock play record by queuing an end-of-subturn animation and then the removal of
 * the superblock from the record's hand view. The phase-end signal is dispatched between the two
 * enqueues, at processing time, so listeners hear it before either animation has played.
 */
using BravoNor.Engine.Records;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game {
    public class PlaySuperblockRecordProcessor {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }
        [Inject]
        public PlaySuperblockPhaseEndSignal PlaySuperblockPhaseEndSignal { private get; set; }
        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        public virtual void ProcessRecord(PlaySuperblockRecord record) {
            EndSubTurnStateAnimation endSubTurnAnimation = AnimationFactory.CreateEffectAnimation<EndSubTurnStateAnimation>();
            AnimationQueue.AddAnimation(endSubTurnAnimation);
            PlaySuperblockPhaseEndSignal.Dispatch();
            // The hand view must be registered under record.HandId. It is assigned to the removal
            // animation before that animation is queued.
            HandView handView = EntityViewMapper.GetViewObject<HandView>(record.HandId);
            RemoveSuperblockFromHandAnimation removeSuperblockAnimation = AnimationFactory.CreateEffectAnimation<RemoveSuperblockFromHandAnimation>();
            removeSuperblockAnimation.HandView = handView;
            AnimationQueue.AddAnimation(removeSuperblockAnimation);
        }
    }
}
