/*
 * Base for effect animations that play a card's animation timeline and run queued animation event
 * commands as the timeline fires events. On start, a card in either hand plays no timeline: the
 * remaining commands run at once and the timeline counts as done. Otherwise a CardTimelinePlayer
 * plays the card's animation, and each event it fires runs the commands of that event type. The
 * animation completes only when the timeline is done and the command container reports its child
 * animations complete; both the timeline end and the container's complete signal re-check this.
 * SetWaitForLoad holds command execution back until HandleCommandLoadComplete.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public abstract class TimelineCommandEffectAnimation : EffectAnimation, CardViewProvider
    {
        // To fire animation events for animations created and added from within an animationa
        // before the parent animation is finished.
        public List<AnimationEventType> FiredEvents = new List<AnimationEventType>();

        [Inject]
        public AnimationEventCommandContainer CommandContainer
        {
            protected get;
            set;
        }

        [Inject]
        public EntityViewMapper EntityViewMapper
        {
            protected get;
            set;
        }

        [Inject]
        public LocalCardChecker LocalCardChecker
        {
            protected get;
            set;
        }

        [Inject]
        public AnimationEventActionFactory EventActionFactory
        {
            private get;
            set;
        }

        /// <summary>
        /// Subclasses supply the data provider used when commands are built from records.
        /// </summary>
        protected abstract RecordDataProvider GetRecordDataProvider();
        
        public int SourceCardId;

        public AnimationParameter AnimParam;

        public AnimationParameter State;
        
        protected bool IsCardTimelineComplete;
        
        protected bool WaitForLoad;

        protected readonly CardTimelinePlayer TimelinePlayer = new CardTimelinePlayer();
        
        protected bool IsLocalCard;

        public virtual AnimationEventAction CreateAndAddCommandForRecord(Record record)
        {
            // The new action is queued and also returned, so the caller can configure it further.
            AnimationEventAction action = this.EventActionFactory.CreateCommand(record, this.GetRecordDataProvider());
            this.CommandContainer.AddCommand(action);
            return action;
        }

        public virtual void AddCommand(AnimationEventAction command)
        {
            this.CommandContainer.AddCommand(command);
        }

        public virtual void AddAsFirstCommand(AnimationEventAction command)
        {
            this.CommandContainer.AddAsFirstCommand(command);
        }

        public override bool IsCompleted()
        {
            // Both must hold. The timeline flag is set while child animations started by commands
            // may still be running.
            bool childAnimationsCompleted = this.CommandContainer.IsChildAnimationsComplete();
            return this.IsCardTimelineComplete && childAnimationsCompleted;
        }

        /// <summary>
        /// Yielding is allowed only once the animation is fully complete.
        /// </summary>
        public override bool CanYield()
        {
            return this.IsCompleted();
        }

        public void SetIsLocalCard(bool isLocal)
        {
            this.IsLocalCard = isLocal; 
        }

        protected override void OnStarted()
        {
            // HandleCommandsComplete removes this listener, so it runs at most once per start.
            this.CommandContainer.CompleteSignal.AddListener(HandleCommandsComplete);

            CardView card = this.EntityViewMapper.GetViewObject<CardView>(this.SourceCardId);

            // Cards in the local hand and the opponent's hand are treated alike: neither plays the
            // animated timeline.
            bool isInHand = LocalCardChecker.IsInLocalHand(card) || LocalCardChecker.IsInOpponentHand(card);

            if (isInHand)
            {
                PlayNullTimeline();
            }
            else
            {
                PlayAnimatedTimeline(card);
            }
        }

        public override void Update()
        {
            this.CommandContainer.Update();
        }

        /// <summary>
        /// While a load is pending, the commands are held. The timeline flag is still set, so
        /// HandleCommandLoadComplete runs them later.
        /// </summary>
        private void PlayNullTimeline()
        {
            if (!this.WaitForLoad)
            {
                this.CommandContainer.ExecuteRemainingCommands();
            }

            this.IsCardTimelineComplete = true;

            CheckForCompletion();
        }

        private void PlayAnimatedTimeline(CardView card)
        {
            this.TimelinePlayer.Card = card;
            this.TimelinePlayer.AnimParam = this.AnimParam;
            this.TimelinePlayer.State = this.State;
            this.TimelinePlayer.CompleteSignal.AddListener(this.HandleTimelineComplete);
            this.TimelinePlayer.EventSignal.AddListener(this.HandleAnimationEvent);

            this.TimelinePlayer.Start();
        }

        /// <summary>
        /// Looked up on each read, so it returns whatever view is mapped to SourceCardId at that
        /// moment.
        /// </summary>
        public CardView CardView
        {
            get { return this.EntityViewMapper.GetViewObject<CardView>(this.SourceCardId); }
        }

        protected virtual void HandleCommandsComplete()
        {
            this.CommandContainer.CompleteSignal.RemoveListener(HandleCommandsComplete);

            CheckForCompletion();
        }

        /// <summary>
        /// A repeat of an event type already fired is dropped with an error only when the event has
        /// ApplyTargetReaction set; other events may repeat, each time running the commands of that
        /// type and id. While a load is pending, events run nothing and are not recorded, which
        /// leaves their commands for ExecuteRemainingCommands.
        /// </summary>
        protected virtual void HandleAnimationEvent(AnimationEventData eventData)
        {
            if(eventData.ApplyTargetReaction && FiredEvents.Contains(eventData.EventType))
            {
                UnityLogger.GetInstance().LogError("Already fired event of type: " + eventData.EventType);
                return;
            }

            if (!this.WaitForLoad)
            {
                this.CommandContainer.ExecuteAllCommandsOfType(eventData.EventType, eventData.EventId);

                if(!FiredEvents.Contains(eventData.EventType))
                {
                    FiredEvents.Add(eventData.EventType);
                }
            }
        }

        /// <summary>
        /// Commands that no event triggered run here unless a load is pending. The player is then
        /// ended and unhooked before the flag is set and completion is checked.
        /// </summary>
        protected virtual void HandleTimelineComplete()
        {
            if (!this.WaitForLoad)
            {
                this.CommandContainer.ExecuteRemainingCommands();
            }

            this.TimelinePlayer.End();
            this.TimelinePlayer.CompleteSignal.RemoveListener(this.HandleTimelineComplete);
            this.TimelinePlayer.EventSignal.RemoveListener(this.HandleAnimationEvent);
            this.IsCardTimelineComplete = true;

            CheckForCompletion();
        }

        public void SetWaitForLoad()
        {
            this.WaitForLoad = true;
        }

        /// <summary>
        /// If the timeline already finished during the wait, the held commands run now; otherwise
        /// they run when the timeline ends. This method does not call CheckForCompletion itself.
        /// </summary>
        public void HandleCommandLoadComplete()
        {
            this.WaitForLoad = false;
            if (this.IsCardTimelineComplete)
            {
                this.CommandContainer.ExecuteRemainingCommands();
            }
        }

        /// <summary>
        /// Reached from both the timeline end and the container signal; each call dispatches only
        /// if both conditions hold at that moment.
        /// </summary>
        private void CheckForCompletion()
        {
            if (IsCompleted())
            {
                this.CompleteSignal.Dispatch(this);
            }
        }
    }
}
