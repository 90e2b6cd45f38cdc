/*
 * Handles a draw from the superpower pool. It loads the drawn card with history processing paused,
 * and once the load calls back it queues a draw animation followed by a move-to-hand animation. If
 * the record is a block, no animations are queued, but history is resumed in either case, so a
 * pause is always matched by a resume from the callback.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{

    public class DrawSuperpowerRecordProcessor
    {

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryProcessorModel { private get; set; }

        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        [Inject]
        public LoadCardsTaskFactory LoadCardsTaskFactory { private get; set; }

        [Inject]
        public DrawSuperpowerAnimationFactory DrawSuperpowerAnimationFactory { private get; set; }


        public virtual void ProcessRecord(DrawCardFromSuperpowerPoolRecord record)
        {
            // Pause comes before Start, so a callback that runs at once resumes after the pause
            // rather than before it.
            LoadCardsTask task = LoadCardsTaskFactory.CreateLoadCardTask(record.Card, PostProcessRecord, record);
            HistoryProcessorModel.Pause();
            task.Start();
        }

        public void PostProcessRecord(object data)
        {
            DrawCardFromSuperpowerPoolRecord record = (DrawCardFromSuperpowerPoolRecord) data;
            // Block records skip both animations; the Resume below still runs.
            if (!record.IsBlock)
            {
                AddAnimations(record);
            }
            HistoryProcessorModel.Resume();
        }

        private void AddAnimations(DrawCardFromSuperpowerPoolRecord record)
        {
            HandView handView = EntityViewMapper.GetViewObject<HandView>(record.HandId);

            // The draw is queued before the move-to-hand step, and the queue runs animations in
            // the order they were added.
            AddDrawAnimation(record, handView);
            AddMoveToHandAnimation(handView);
        }

        private void AddMoveToHandAnimation(HandView handView)
        {
            MoveSuperblockToHandEffectAnimation fadeToHandAnimation = AnimationFactory.CreateEffectAnimation<MoveSuperblockToHandEffectAnimation>();
            fadeToHandAnimation.HandView = handView;
            // Both views come from the same hand: the hand itself and its superblock hand.
            fadeToHandAnimation.SuperBlockHandView = handView.GetSuperblockHand();
            AnimationQueue.AddAnimation(fadeToHandAnimation);
        }

        private void AddDrawAnimation(DrawCardFromSuperpowerPoolRecord record, HandView handView)
        {
            SuperblockHandView spdHandView = handView.GetSuperblockHand();
            // The animation identifies the card by the drawn card's entity id.
            int cardId = record.Card.EntityId;
            RegularDrawSuperpowerAnimation animation = DrawSuperpowerAnimationFactory.Create(spdHandView, cardId);
            AnimationQueue.AddAnimation(animation);
        }
    }
}
