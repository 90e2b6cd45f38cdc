/*
 * Connects one card view to game-wide signals and models. OnRegister subscribes to the highlight
 * and playability signals, the view's hover event and its fullscreen signals. OnRemove undoes each
 * subscription. Signals that carry an entity id are ignored unless the id matches this view's
 * card. The two deactivate signals carry no id and reset every registered card. Hover changes are
 * forwarded to HoveredOverItemTracker so it can keep track of overlapping items.
 */
using BravoNor.Engine.Components;
using BravoNor.Progression;
using strange.extensions.mediation.impl;
using BravoNor.Application;

namespace BravoNor.Game
{
    public class CardViewMediator : Mediator
    {
        [Inject]
        public CardViewComponent View { private get; set; }

        [Inject]
        public EntityBecameValidAllyTargetSignal EntityBecameValidAllyTargetSignal { private get; set; }

        [Inject]
        public EntityBecameValidEnemyTargetSignal EntityBecameValidEnemyTargetSignal { private get; set; }

        [Inject]
        public EntityBecameEffectSourceSignal EntityBecameEffectSourceSignal { private get; set; }

        [Inject]
        public DeactivateHighlightSignal DeactivateHighlightSignal { private get; set; }

        [Inject]
        public EntityBecamePlayableSignal EntityBecamePlayableSignal { private get; set; }

        [Inject]
        public EntityBecameUnplayableSignal EntityBecameUnplayableSignal { private get; set; }

        [Inject]
        public DeactivatePlayableHighlightSignal DeactivatePlayableHighlightSignal { private get; set; }

		[Inject]
		public FullScreenAnimationModel CardAnimationModel { private get; set; }

        [Inject]
        public HoveredOverItemTracker HoveredOverItemTracker { private get; set; }

        /// <summary>
        /// Every AddListener here needs a matching RemoveListener in OnRemove. A leftover listener
        /// would keep reaching this mediator's view after removal.
        /// </summary>
        public override void OnRegister()
        {
            EntityBecameValidAllyTargetSignal.AddListener(HandleEntityBecameValidAllyTarget);
            EntityBecameValidEnemyTargetSignal.AddListener(HandleEntityBecameValidEnemyTarget);
            EntityBecameEffectSourceSignal.AddListener(HandleEntityBecameEffectSource);
            DeactivateHighlightSignal.AddListener(HandleDeactivateHighlight);
            EntityBecamePlayableSignal.AddListener(HandleEntityBecamePlayable);
            EntityBecameUnplayableSignal.AddListener(HandleEntityBecameUnplayable);
            DeactivatePlayableHighlightSignal.AddListener(HandleDeactivatePlayableHighlight);

            View.CardHoverStateChanged += OnCardHoverStateChanged;
            // The model's methods are passed directly as listeners, so the view's fullscreen
            // requests reach the shared animation model without going through this mediator.
            View.FullscreenStartSignal.AddListener(CardAnimationModel.StartFullScreen);
            View.FullscreenStopSignal.AddListener(CardAnimationModel.StopFullscreen);
        }

        public override void OnRemove()
        {
            EntityBecameValidAllyTargetSignal.RemoveListener(HandleEntityBecameValidAllyTarget);
            EntityBecameValidEnemyTargetSignal.RemoveListener(HandleEntityBecameValidEnemyTarget);
            EntityBecameEffectSourceSignal.RemoveListener(HandleEntityBecameEffectSource);
            DeactivateHighlightSignal.RemoveListener(HandleDeactivateHighlight);
            EntityBecamePlayableSignal.RemoveListener(HandleEntityBecamePlayable);
            EntityBecameUnplayableSignal.RemoveListener(HandleEntityBecameUnplayable);
            DeactivatePlayableHighlightSignal.RemoveListener(HandleDeactivatePlayableHighlight);

            View.CardHoverStateChanged -= OnCardHoverStateChanged;
            // Removal works because a delegate built from the same instance method on the same
            // object compares equal to the one added.
            View.FullscreenStartSignal.RemoveListener(CardAnimationModel.StartFullScreen);
            View.FullscreenStopSignal.RemoveListener(CardAnimationModel.StopFullscreen);
        }

        private void HandleEntityBecameValidAllyTarget(int entityId)
        {
            // Every view receives the signal, and only the card whose entity id matches reacts.
            if (View.GetCardEntityId() != entityId)
            {
                return;
            }

            View.SetTargetState(TargetState.AllyTarget);
        }

        private void HandleEntityBecameValidEnemyTarget(int entityId)
        {
            if (View.GetCardEntityId() != entityId)
            {
                return;
            }

            View.SetTargetState(TargetState.EnemyTarget);
        }

        private void HandleEntityBecameEffectSource(int entityId)
        {
            if (View.GetCardEntityId() != entityId)
            {
                return;
            }

            View.HandleCardBecameEffectSource();
        }

        private void HandleDeactivateHighlight()
        {
            // This handler takes no id, so every card view drops its target highlight at once.
            View.SetTargetState(TargetState.Hidden);
        }

        private void HandleEntityBecamePlayable(int entityId)
        {
            if (View.GetCardEntityId() != entityId)
            {
                return;
            }

            View.SetPlayable(true);
        }

        private void HandleEntityBecameUnplayable(int entityId)
        {
            if (View.GetCardEntityId() != entityId)
            {
                return;
            }

            View.SetPlayable(false);
        }

        private void HandleDeactivatePlayableHighlight()
        {
            // Every card clears its playability highlight, whatever its entity id.
            View.ClearPlayabilityHighlights();
        }

        private void OnCardHoverStateChanged(object sender, CardHoverStateChangedEventArgs e)
        {
            // The as cast gives null when the sender is not a CardView, and that null is what
            // reaches the tracker.
            CardView card = sender as CardView;
            if(e.IsCardOverlapping)
            {
                // While the card overlaps, its distance to the collider center is passed on each
                // event.
                HoveredOverItemTracker.TrackHoveredOverItem(card, e.DistanceToColliderCenter);
            }
            else
            {
                HoveredOverItemTracker.StopTracking(card);
            }
        }
    }
}
