/*
 * Moves a played card from its lane back into its owner's hand. OnStarted resolves the card, hand
 * and lane views from their ids and plays the bounce sound. It shows the card face and refreshes
 * playability only for a local card, then removes the card from the lane, gives it to the hand and
 * repositions the hand. Completion waits for the hand to go idle; OnComplete then sets the flag
 * reported by IsCompleted and CanYield and dispatches CompleteSignal.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class ReturnToHandFromPlayAnimation : EffectAnimation
    {
        private const float MINIMUM_DISTANCE_BEFORE_SNAPPING = 1f;
        private const float ANIMATION_SPEED = 0.08f;
        private const float SHOW_TOOL_TIP_TIME = 1.0f;

        private const string BOUNCE_AUDIO_EVENT = "Play_UI_Playable_Card_ReturnToHand";

        /// <summary>
        /// All three ids must be set before start; InitializeViewComponents resolves them to views
        /// through EntityViewMapper.
        /// </summary>
        public int HandId;
        public int CardId;
        public int LaneId;

        private bool IsComplete;

        private HandView Hand;
        private LaneViewController Lane;

        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        [Inject]
        public LocalCardChecker LocalCardChecker { private get; set; }

        [Inject]
        public CardPlayabilitySetter CardPlayabilitySetter { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }
        
        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        /// <summary>
        /// Null until OnStarted runs, then the view for CardId.
        /// </summary>
        public CardView CardView { get; private set; }

        protected override void OnStarted()
        {
            InitializeViewComponents();
            SoundManager.GenericSoundEvent(BOUNCE_AUDIO_EVENT);

            bool isCardLocal = this.LocalCardChecker.IsCardLocal(this.CardView);

            if (isCardLocal)
            {
                this.CardView.ShowInHand();
                this.CardPlayabilitySetter.SetCardPlayability(this.CardView);
            }
            else
            {
                this.CardView.HideInHand();
            }

            // The card leaves the lane before the hand takes ownership of it.
            Lane.RemoveFromLane(this.CardView);

            Hand.AddCardToBeDrawn(this.CardView);
            Hand.OwnCard(this.CardView);
            Hand.RepositionCards();
            // Completion is deferred until the hand reports idle after repositioning.
            Hand.CallWhenIdle(OnComplete);
        }

        private void InitializeViewComponents()
        {
            this.CardView = EntityViewMapper.GetViewObject<CardView>(CardId);
            Hand = EntityViewMapper.GetViewObject<HandView>(HandId);
            Lane = EntityViewMapper.GetViewObject<LaneViewController>(LaneId);
        }

        private void OnComplete()
        {
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
