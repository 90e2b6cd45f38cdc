/*
 * Pairs a single card draw with a tutorial message. AddDrawCardAnimation must run before Start to
 * give the RegularDrawCardAnimation its card, hand, destination and PauseAfterIdle. When the draw
 * reports idle, the message view is shown with a card tween, the dismisser starts waiting and
 * screen input is blocked; dismissing hides the message, and when the hide completes the view is
 * destroyed and the draw is resumed. The callout completes when the draw completes, which also
 * lifts the input block.
 */
namespace BravoNor.Game
{
    using BravoNor.Core.Data;
    using BravoNor.Utilities;
    using BravoNor.Common;

    public class DrawCardCalloutAnimation : EffectAnimation
    {
        [Inject]
        public GameEventDismisserFactory DismisserFactory { private get; set; }

        [Inject]
        public FTUEMessageViewFactory ViewFactory { private get; set; }

        [Inject]
        public ObjectLifecycleManager DestroyerOfObjects { private get; set; }

        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        [Inject]
        public EnableScreenInputBlockerSignal EnableScreenInputBlockerSignal { private get; set; }

        public string TextKey;
        public GameEventDismissConfig DismissConfig;
        public MessageNarrator Narrator;

        private RegularDrawCardAnimation DrawAnimation;

        private CardView Card;
        private HandView Hand;
        private FTUEMessageView MessageView;
        private GameEventDismisser Dismisser;

        private bool IsComplete;
        private bool IsMessageShowing;

        public void AddDrawCardAnimation(RegularDrawCardAnimation animation, CardView card, HandView hand)
        {
            DrawAnimation = animation;
            Hand = hand;
            Card = card;
            // The card is put at the hand's pre-draw position, and the draw's destination is the
            // hand's target position for it.
            Hand.SetToPredrawPosition(Card);
            DrawAnimation.Destination = hand.GetTargetCardPosition(card);
            DrawAnimation.Card = card;
            DrawAnimation.Hand = hand;
            DrawAnimation.IndexInAnimation = 0;
            // PauseAfterIdle is set so the draw can hold at idle while the message shows;
            // HandleMessageViewComplete later calls Resume.
            DrawAnimation.PauseAfterIdle = true;
        }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            // Unlike the tutorial arrow, this never yields before it has completed.
            return IsCompleted();
        }

        protected override void OnStarted()
        {
            MessageView = ViewFactory.CreateView(MessageViewType.ToastWithLeftHighlightedRightArrow, TextKey, DismissConfig);
            MessageView.SetNarrator(Narrator);
            // The dismisser is created at start but only begins waiting once the draw goes idle.
            Dismisser = DismisserFactory.CreateDismisser(DismissConfig);

            DrawAnimation.CompleteSignal.AddListener(HandleDrawAnimationComplete);
            DrawAnimation.IdleSignal.AddListener(HandleDrawAnimationIdle);
            DrawAnimation.Start();
        }

        private void HandleDrawAnimationIdle()
        {
            // The idle listener removes itself on its first call, so the message is shown at most
            // once per start.
            DrawAnimation.IdleSignal.RemoveListener(HandleDrawAnimationIdle);
            
            Dismisser.DismissSignal.AddListener(HandleDismissed);
            Dismisser.StartWaitingForDismissal();
            MessageView.GetCompleteSignal().AddListener(HandleMessageViewComplete);
            MessageView.Show();
            IsMessageShowing = true;
            MessageView.CreateCardTween(Card.GetGameObject(), TweenFactory);
            // Input stays blocked until the draw completes or is canceled.
            EnableScreenInputBlockerSignal.Dispatch(true);
        }

        /// <summary>
        /// Hide only starts hiding; the view is destroyed when its complete signal fires in
        /// HandleMessageViewComplete.
        /// </summary>
        private void HandleDismissed()
        {
            Dismisser.StopWaitingForDismissal();
            IsMessageShowing = false;
            MessageView.Hide();
        }

        private void HandleMessageViewComplete()
        {
            MessageView.GetCompleteSignal().RemoveListener(HandleMessageViewComplete);
            DestroyerOfObjects.Destroy(MessageView.GetGameObject());
            DrawAnimation.Resume();
        }

        private void HandleDrawAnimationComplete(EffectAnimation animation)
        {
            // IsComplete is set before the dispatch, so listeners that call IsCompleted during it
            // see true.
            IsComplete = true;
            CompleteSignal.Dispatch(this);
            DrawAnimation.CompleteSignal.RemoveListener(HandleDrawAnimationComplete);
            DrawAnimation.IdleSignal.RemoveListener(HandleDrawAnimationIdle);
            EnableScreenInputBlockerSignal.Dispatch(false);
        }

        /// <summary>
        /// Stops and swaps out the dismisser, lifts the input block and hides the message only if
        /// it is showing, which IsMessageShowing tracks between idle and dismissal.
        /// </summary>
        protected override void OnCanceled()
        {
            Dismisser.StopWaitingForDismissal();
            Dismisser = new NullGameEventDismisser();
            EnableScreenInputBlockerSignal.Dispatch(false);
            if (IsMessageShowing)
            {
                IsMessageShowing = false;
                MessageView.Hide();
            }
        }
    }
}
