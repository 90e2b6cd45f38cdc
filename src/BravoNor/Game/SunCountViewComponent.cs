/*
 * Unity view for one player's sun counter. It keeps a visible sun amount and a hidden amount,
 * shows their sum as text, plays counter animations through its Animator, and builds the effect
 * animations that change it. ViewId marks it as the ally or opponent counter. Only the opponent
 * counter hides sun deducted for facedown cards: that sun moves from SunAvailable into
 * HiddenSunAvailable, so the shown total stays the same until DeductHiddenSun removes it.
 * CreateChildren must run before the set-sun builders, because they hand the dropper it creates to
 * each animation.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using System.Globalization;
using System.Linq.Expressions;
using BravoNor.Common;
using UnityEngine;
using TMPro;

namespace BravoNor.Game
{
    [RequireComponent(typeof(Animator))]
    public class SunCountViewComponent : View, SunCountView, ViewObject
    {
        /// <summary>
        /// Built from the Animator trigger names and passed to the Animator by Id.
        /// </summary>
        private static readonly AnimationParameter IncrementTrigger = "IncrementTrigger";
        private static readonly AnimationParameter DecrementTrigger = "DecrementTrigger";
        private static readonly AnimationParameter CouldNotGetYourShipOutTrigger = "FailedToSpendTrigger";

        /// <summary>
        /// The prefab CreateChildren instantiates as the sun dropper.
        /// </summary>
        public string ResourceDropPrefabPath = "Prefabs/UI/Sun_collection";
        /// <summary>
        /// Copied into every set-sun animation this view creates.
        /// </summary>
        public bool ResourceDropIsLocal = true;
        /// <summary>
        /// The key under which the mediator registers this view; it also decides whether facedown
        /// deductions are hidden.
        /// </summary>
        public NonEntityViewId ViewId = NonEntityViewId.AllySunCounter;

        public TextMeshPro SunRemainingUI;
        public ParticleSystem DecrementEmitter;

        private int SunAvailable;
        /// <summary>
        /// Holds sun already deducted for the opponent's facedown cards that the text still shows;
        /// the display is always SunAvailable plus this.
        /// </summary>
        private int HiddenSunAvailable;
        /// <summary>
        /// Stays -1 until SetEntityId is called.
        /// </summary>
        private int EntityId = -1;
        private Animator Animator;
        private SunDropperView SunDropper;

        protected override void Awake()
        {
            base.Awake();
            // Cached once; DoIntro checks it for null before use.
            Animator = GetComponent<Animator>();
        }

        public void SetEntityId(int entityId)
        {
            EntityId = entityId;
        }

        public void CreateChildren(ResourceInstantiator instantiator, GameObject parent)
        {
            GameObject sunDropperObject = instantiator.InstantiatePrefabWithoutContextAdd(ResourceDropPrefabPath);
            SunDropper = sunDropperObject.GetComponent<SunDropperView>();
            // The dropper is parented under the given object, not under this view.
            SunDropper.transform.parent = parent.transform;
        }

        public void DestroyChildren(ObjectLifecycleManager destroyerOfObjects)
        {
            destroyerOfObjects.Destroy(SunDropper);
            SunDropper = null;
        }

        /// <summary>
        /// Undoes the hiding. For example, after DeductSun(3, true) on the opponent counter the
        /// text still shows the old total; DeductHiddenSun(3) then removes the 3, so the shown
        /// total drops by 3 and the decrement animation plays.
        /// </summary>
        public void DeductHiddenSun(int amountToDeduct)
        {
            HiddenSunAvailable -= amountToDeduct;
            SetSunAvailableText();
            DoDecrementAnimation();
        }

        public void SetAvailableSun(int amount)
        {
            // Replaces the visible amount but leaves the hidden amount, so the text still includes
            // any hidden sun.
            SunAvailable = amount;
            SetSunAvailableText();
        }

        public int GetAvailableSun()
        {
            return SunAvailable;
        }

        public int GetHiddenAvailableSun()
        {
            return HiddenSunAvailable;
        }

        public void DoIncrementAnimation()
        {
            Animator.SetTrigger(IncrementTrigger.Id);
        }

        public void DeductSun(int amountToDeduct, bool isForFacedownCard)
        {
            // For example, with SunAvailable at 5 and a facedown cost of 3 on the opponent
            // counter, SunAvailable becomes 2 and HiddenSunAvailable 3, so the text stays 5 and no
            // animation plays. Otherwise the text shows 2 and the decrement animation plays.
            SunAvailable -= amountToDeduct;
            if (ShouldHideAmount(isForFacedownCard))
            {
                HiddenSunAvailable += amountToDeduct;
            }
            else
            {
                DoDecrementAnimation();
            }

            SetSunAvailableText();
        }

        public void DoDecrementAnimation()
        {
            Animator.SetTrigger(DecrementTrigger.Id);
            // Emits one particle per decrement.
            DecrementEmitter.Emit(1);
        }

        private void SetSunAvailableText()
        {
            var total = SunAvailable + HiddenSunAvailable;
            // Invariant culture keeps the number free of locale-specific formatting.
            SunRemainingUI.text = total.ToString(CultureInfo.InvariantCulture);
        }

        public int GetEntityId()
        {
            return EntityId;
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            // Always false, so a point test never selects this view.
            return false;
        }

        public void DoIntro()
        {
            if (null == Animator)
            {
                // occurs from our unit tests
                return;
            }

            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        public float GetDeductAnimationTime()
        {
            // A fixed one-second value, not read from the Animator.
            return 1;
        }

        private bool ShouldHideAmount(bool isForFacedownCard)
        {
            // Ally counters never hide sun, even for facedown cards.
            return isForFacedownCard && ViewId == NonEntityViewId.OpponentSunCounter;
        }

        public void ShowCouldNotAffordToPlayCard()
        {
            Animator.SetTrigger(CouldNotGetYourShipOutTrigger.Id);
        }

        public EffectAnimation CreateSetAvailableSunAnimation(EffectAnimationFactory factory, int amountGained, int availableSun)
        {
            // The shared builder sets locality, the dropper and this view; the public overloads
            // only fill in amounts.
            SetAvailableSunAnimation animation = CreateSetAvailableSunAnimation(factory);
            animation.AmountGained = amountGained;
            animation.AvailableSun = availableSun;
            return animation;
        }

        /// <summary>
        /// Every set-sun animation from this view shares its dropper and locality, so
        /// CreateChildren must already have run.
        /// </summary>
        private SetAvailableSunAnimation CreateSetAvailableSunAnimation(EffectAnimationFactory factory)
        {
            SetAvailableSunAnimation animation = factory.CreateEffectAnimation<SetAvailableSunAnimation>();
            animation.IsLocal = ResourceDropIsLocal;
            animation.SunDropperView = SunDropper;
            animation.SunView = this;
            return animation;
        }

        public EffectAnimation CreateResetAvailableSunAnimation(EffectAnimationFactory factory, int availableSun)
        {
            SetAvailableSunAnimation animation = CreateSetAvailableSunAnimation(factory);
            // A reset treats the whole available amount as gained and sets ResetSunAtBeginning.
            // For example, availableSun 4 gives AmountGained 4 and AvailableSun 4.
            animation.AmountGained = availableSun;
            animation.AvailableSun = availableSun;
            animation.ResetSunAtBeginning = true;
            return animation;
        }

        public EffectAnimation CreateDeductSunAnimation(EffectAnimationFactory factory, DebuffInfo info)
        {
            DeductSunAnimation animation = factory.CreateEffectAnimation<DeductSunAnimation>();
            animation.Info = info;
            animation.SunView = this;
            return animation;
        }
    }
}
