/*
 * Draws a scripted card with a message callout in place of the normal draw. When a record matches
 * the trigger, it is marked processed and the card view is loaded while history processing is
 * paused. The load callback then queues a callout animation set up from the config and resumes
 * history. Config and Trigger are set from outside and must be in place before any record arrives.
 */
namespace BravoNor.Game
{
    using System;
    using BravoNor.Core.Data;
    using BravoNor.Engine;
    using BravoNor.Engine.Records;

    /// <summary>
    /// Entity ids passed through the card-load callback.
    /// </summary>
    public class DrawCardData
    {
        public int CardId;
        public int HandId;
    }

    public class DrawCardCalloutRecordProcessor : RecordProcessor
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public LoadCardsTaskFactory LoadCardsTaskFactory { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryProcessorModel { private get; set; }

        [Inject]
        public EntityViewMapper ViewMap { private get; set; }

        /// <summary>
        /// Neither field is injected, and ProcessRecord and ProcessesType both dereference them, so
        /// they must be assigned first.
        /// </summary>
        public DrawCardCalloutConfig Config;
        public GameEventTrigger Trigger;

        /// <summary>
        /// On a match, the record is consumed here, so the regular draw handling does not also
        /// animate it.
        /// </summary>
        public void ProcessRecord(Record record)
        {
            if(Trigger.ShouldTrigger(record))
            {
                Trigger.HandleWasTriggered();
                HistoryProcessorModel.MarkRecordAsProcessed(record);
                LoadCard(record);
            }
        }

        private void LoadCard(Record record)
        {
            // Both ids go into one DrawCardData because the load callback receives a single
            // object.
            CardIdData cardData = record.GetValue<CardIdData>(RecordKey.CardIdData);
            var drawCardData = new DrawCardData()
            {
                CardId = cardData.EntityId,
                HandId = record.GetEntityId(RecordKey.HandId)
            };
            LoadCardsTask task = LoadCardsTaskFactory.CreateLoadCardTask(cardData, HandleCardLoaded, drawCardData);
            // History stays paused until the card view is loaded. HandleCardLoaded resumes it.
            HistoryProcessorModel.Pause();
            task.Start();
        }

        /// <summary>
        /// data is the DrawCardData given to CreateLoadCardTask in LoadCard.
        /// </summary>
        private void HandleCardLoaded(System.Object data)
        {
            DrawCardData cardData = (DrawCardData)data;
            // The callout is queued before Resume, so it enters the queue ahead of anything added
            // once history processing continues.
            AddAnimation(cardData);
            HistoryProcessorModel.Resume();
        }

        private void AddAnimation(DrawCardData drawCardData)
        {
            CardView card = ViewMap.GetViewObject<CardView>(drawCardData.CardId);
            var hand = ViewMap.GetViewObject<HandView>(drawCardData.HandId);
            var animation = hand.CreateDrawCardCalloutAnimation(card, AnimationFactory);
            // These values must be set before the queue starts the animation, because its
            // OnStarted reads TextKey, DismissConfig and Narrator.
            animation.TextKey = Config.TextKey;
            animation.DismissConfig = Config.GetDismissConfig();
            animation.Narrator = Config.Narrator;
            AnimationQueue.AddAnimation(animation);
        }

        public bool ProcessesType(RecordType type)
        {
            // The record-type filter is left to the trigger.
            return Trigger.IsInterestedInThis(type);
        }
    }
}
