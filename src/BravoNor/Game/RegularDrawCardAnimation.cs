/*
 * Animates a drawn card from a spinner into a hand in timed stages. OnStarted creates the spinner
 * and, after one frame, waits DelayBetweenCards times the card's index plus InitialDelay. The
 * intro then triggers the spinner, shows the card, and rotates it in. After an idle time, the
 * animation either dispatches IdleSignal and waits for an outside Resume call or resumes itself.
 * Resume tweens the card to Destination; on arrival, the hand takes the card, the spinner is
 * destroyed, and CompleteSignal is dispatched. Properties must be set before starting.
 */
using System.Collections;
using strange.extensions.context.api;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class RegularDrawCardAnimation : DrawCardAnimation
    {
        #pragma warning disable
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

 		[Inject]
		public TweenFactory TweenFactory { private get; set;}
		
 		[Inject]
		public CardPlayabilitySetter PlayabilitySetter { private get;  set;}
        
        [Inject]
        public GenericSoundSignal SoundSignal { private get; set; }

        [Inject]
	    public GameModel GameModel { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }
	    
	    [Inject]
	    public AudioUtils AudioUtils { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public ObjectLifecycleManager ObjectLifecycleManager { private get; set; }

        /// <summary>
        /// Holds the timing and layout values; LocalDrawCardAnimationFactory assigns them before
        /// the animation starts.
        /// </summary>
        public RegularDrawCardAnimationProperties Properties;
		#pragma warning restore

 		/// <summary>
 		/// Set once the card reaches the hand; IsCompleted reports it.
 		/// </summary>
 		private bool AnimationsComplete;
        private MecanimControlledViewComponent Spinner;

        public override bool CanYield()
        {
            return true;
        }

        /// <summary>
        /// The spinner is created at once, while the intro waits for the delay below.
        /// </summary>
        protected override void OnStarted()
        {
            CreateSpinner();
            RoutineRunner.StartCoroutine(StartInitialDelay());
        }

        private IEnumerator StartInitialDelay()
        {
            // Wait a frame so we don't sequence the stat change before the card arrives in its current position
            yield return null;

            // Cards are staggered by their index: with the defaults, index 2 waits 0.5 × 2 + 0.3 =
            // 1.3 seconds.
            var delay = Properties.DelayBetweenCards * IndexInAnimation + Properties.InitialDelay;

            TweenFactory.DelayedCall(delay, StartIntro);
        }

        private void CreateSpinner()
        {
            // Shares GetStartPosition with ShowCard, so the spinner and the card start at the same
            // x and y.
            var startPosition = GetStartPosition();
            
            Spinner = ResourceInstantiator.InstantiatePrefab<MecanimControlledViewComponent>("Prefabs/UI/Game/Card_spin", RootView);
            Spinner.UpdateAnimator();
            Spinner.gameObject.transform.position = startPosition + new Vector3(0f, 0, -0.2f);
        }

        private void StartIntro()
        {
            ShowSpinner();
            ShowCard();
            // Rotation starts at StartScale, and its completion begins the idle wait.
            CardRotationTweener.RotateCardIn(Card, Properties.StartScale, HandleRotationFinished);
        }

        private Vector3 GetStartPosition()
        {
            var offset = Properties.GetPositionOffset(IndexInAnimation, NumCardsInAnimation);
            return Properties.StartPosition + offset;
        }

        private void ShowSpinner()
        {
            Spinner.SendTrigger(AnimatorParameters.ExitTrigger);
            SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_Player_Appear"));
        }

        /// <summary>
        /// Only the local player's cards are turned face up and feed their type, health and attack
        /// to the global audio parameters; other cards stay hidden.
        /// </summary>
        private void ShowCard()
        {
            var entityId = Card.GetCardEntityId();
            if (GameModel.IsLocalPlayersCard(entityId))
            {
                Card.ShowInHand();
                SoundManager.GlobalStatUpdate(AudioRTPCList.METACARDSLASTDRAWNTYPERTPC, AudioUtils.GetAudioCardType(entityId));
                SoundManager.GlobalStatUpdate(AudioRTPCList.METACARDSLASTDRAWNDEFENSERTPC, CardTypeUtils.GetCardHealth(entityId));
                SoundManager.GlobalStatUpdate(AudioRTPCList.METACARDSLASTDRAWNATTACKRTPC, CardTypeUtils.GetCardAttack(entityId));
            }
            else
            {
                Card.HideInHand();
            }

            var cardObject = Card.GetGameObject();
            cardObject.transform.position = GetStartPosition();
        }

        private void HandleRotationFinished()
        {
            float idleTime = GetIdleTime();
            TweenFactory.DelayedCall(idleTime, HandleIntroComplete);
        }

        private float GetIdleTime()
        {
            // With three cards and the defaults, index 0 idles 0.5 + 2 × 0.2 = 0.9 seconds and
            // index 2 idles 0.5.
            if (AnimationType == DrawAnimationType.Herald){
                // we don't need to wait as long if its a herald as there's another animation triggered before we draw the card
                return Properties.HeraldIdleTime;
            }
            
            // draw/scour, etc have to wait for the cards to come out
            float additionalWaitTime = Properties.GetAdditionalIdleTime(IndexInAnimation, NumCardsInAnimation);
            return Properties.IntroTime + additionalWaitTime;
        }

        private void HandleIntroComplete()
        {
            // When PauseAfterIdle is set, the card holds after IdleSignal until something else
            // calls Resume; otherwise it continues immediately.
            if (PauseAfterIdle)
            {
                IdleSignal.Dispatch();
            }
            else
            {
                Resume();
            }
        }

        /// <summary>
        /// The scale and move tweens run together over AnimateToHandTime with the same curve, and
        /// only the move tween's completion finishes the animation. The target scale comes from the
        /// hand, which repositions its cards as the tweens start.
        /// </summary>
        public override void Resume()
        {
            var cardObject = Card.GetGameObject();
            var scale = Hand.GetScaleForCard(Card);

            var scaleTween = TweenFactory.Scale(cardObject, scale, Properties.AnimateToHandTime);
            scaleTween.tweenType = Properties.AnimateToHandCurve;

            var moveTween = TweenFactory.Move(cardObject, Destination, Properties.AnimateToHandTime);
            moveTween.tweenType = Properties.AnimateToHandCurve;
            moveTween.onComplete += HandleAnimationComplete;

            Hand.RepositionCards();

            SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_Draw"));
        }

        /// <summary>
        /// The hand takes the card, the spinner is destroyed, and playability is set only for the
        /// local player's cards. The flag is set before CompleteSignal so that listeners see
        /// IsCompleted as true.
        /// </summary>
        private void HandleAnimationComplete()
        {
            Hand.OwnCard(Card);
            ObjectLifecycleManager.Destroy(Spinner.gameObject);
            if (GameModel.IsLocalPlayersCard(Card.GetCardEntityId()))
            {
                PlayabilitySetter.SetCardPlayability(Card);
            }
            AnimationsComplete = true;
            CompleteSignal.Dispatch(this);
        }

 		public override bool IsCompleted()
 		{
 			return AnimationsComplete;
 		}
    }
}
