/*
 * Plays the change to one card's sun cost as an effect animation. OnStarted looks up the card's
 * view from CardId. If the card is in the local hand, it spawns a prefab effect on the card and
 * changes the shown cost two seconds later; otherwise it changes the cost at once. Either way it
 * marks itself complete and dispatches CompleteSignal before OnStarted returns. In the visible
 * case, that means the queue is told the animation is done before the number changes.
 */
using strange.extensions.injector.api;
using BravoNor.Utilities;
using strange.extensions.injector.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class ModifySunCostAnimation : EffectAnimation
    {
        public int CardId;
        public int SunCostDelta;
        private bool IsComplete;
        private CardView CardView;
        public string PrefabPath = "Prefabs/FX/inhand_modifySunCost";

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            this.CardView = this.EntityViewMapper.GetViewObject<CardView>(CardId);

            if (this.LocalCardChecker.IsInLocalHand(this.CardView))
            {
                PlayVisibleAnimation();
            }
            else
            {
                PlayInvisibleAnimation();
            }

            HandleComplete();
        }

        private void PlayVisibleAnimation()
        {
            CreateEffect();
            // Uses the shared TweenFactory instance. ModifyNumber runs after 2 seconds while the
            // effect prefab plays on the card.
            TweenFactory.GetInstance ().DelayedCall (2f, ModifyNumber);
        }

        private void PlayInvisibleAnimation()
        {
            ModifyNumber();
        }

        private void CreateEffect()
        {
            // The effect is parented to the card's object and centred on it, and
            // DestroyAfterAnimation is added only if the effect lacks one.
            GameObject effect = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(PrefabPath, this.CardView.GetGameObject());
            effect.transform.localPosition = Vector3.zero;
            effect.GetOrAddComponent<DestroyAfterAnimation>();
        }

        private void ModifyNumber()
        {
            this.CardView.ModifySunCost(SunCostDelta);
        }
        private void HandleComplete()
        {
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }

        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public LocalCardChecker LocalCardChecker { private get; set; }
    }
}
