/*
 * Shows the freeze look on a card while it is slowed. Show instantiates the freeze prefab under
 * the card. It then tweens the card's idle speed from 1 to 0, and the avatar's saturation from 0
 * to the prefab's maximum, over the freeze time. Hide reverses both tweens, and when the freeze
 * view signals completion, the effect removes itself from the card's manager and destroys itself.
 * Destroy resets speed and saturation directly and runs OnDestroy.
 */
using BravoNor.Utilities;
using UnityEngine;
using System;

namespace BravoNor.Game
{
    public class SlowVisualEffect : CardVisualEffect
    {
        private const string SLOW_PREFAB_PATH = "Prefabs/FX/Freeze";

        private readonly ResourceInstantiator ResourceInstantiator;
        private readonly TweenFactory TweenFactory;
        private readonly CardView Card;
        private readonly ObjectLifecycleManager Destroyer;

        private bool IsActive;
        private SlowView SlowView;

        public SlowVisualEffect(CardView card,
                               ResourceInstantiator resourceInstantiator,
                               ObjectLifecycleManager destroyer,
                               TweenFactory tweenFactory)
        {
            Card = card;
            ResourceInstantiator = resourceInstantiator;
            Destroyer = destroyer;
            TweenFactory = tweenFactory;
        }

        public Action OnDestroy { get; set; }

        public void Show()
        {
            IsActive = true;
            // Hide and Destroy use SlowView, so Show must run first.
            SlowView = ResourceInstantiator.InstantiatePrefab<SlowViewComponent>(SLOW_PREFAB_PATH);
            Card.AddChild(SlowView);
            SlowView.Show();

            float timeInSeconds = SlowView.GetFreezeAnimationTime();
            // The tween is attached to the freeze view's object, so it ends when that object is
            // destroyed.
            TweenFactory.Value(SlowView.GetGameObject(), Card.SetIdleSpeed, 1f, 0, timeInSeconds);

            float maxSaturation = SlowView.GetFreezeSaturation();
            Colorizer colorizer = Card.GetAvatar().GetColorizer();
            // Avatars without a Colorizer still slow down but keep their colors.
            if (null != colorizer)
            {
                colorizer.SetColorizeValue(SlowView.GetFreezeColor());
                TweenFactory.Value(SlowView.GetGameObject(), colorizer.SetSaturation, 0, maxSaturation, timeInSeconds);
            }
        }

        public void Hide()
        {
            // Marked inactive at once, so GetEffectOfType stops returning this effect while the
            // hide animation plays.
            IsActive = false;
            float timeInSeconds = SlowView.GetUnfreezeAnimationTime();
            float maxSaturation = SlowView.GetFreezeSaturation();

            // The listener is attached before Hide, so a completion dispatched during Hide is not
            // missed.
            SlowView.GetCompleteSignal().AddListener(HandleSlowComplete);
            SlowView.Hide();
            TweenFactory.Value(SlowView.GetGameObject(), Card.SetIdleSpeed, 0, 1f, timeInSeconds);
            Colorizer colorizer = Card.GetAvatar().GetColorizer();
            if (null != colorizer)
            {
                TweenFactory.Value(SlowView.GetGameObject(), colorizer.SetSaturation, maxSaturation, 0, timeInSeconds);
            }
        }

        public void Destroy()
        {
            ResetCardVisuals();
            // Visuals are reset first, so the card does not stay frozen if Destroy is called
            // before the hide tweens finish.
            Destroyer.Destroy(SlowView.GetGameObject());
            if (OnDestroy != null) OnDestroy();
        }

        private void ResetCardVisuals()
        {
            Card.SetIdleSpeed(1f);
            Colorizer colorizer = Card.GetAvatar().GetColorizer();
            if (null != colorizer)
            {
                colorizer.SetSaturation(0f);
            }
        }

        private void HandleSlowComplete()
        {
            // The effect leaves the manager before it is destroyed, so DestroyAll will not destroy
            // it a second time.
            Card.GetVisualEffectManager().RemoveVisualEffect(this);
            Destroy();
        }

        public CardVisualEffectType GetVisualEffectType()
        {
            return CardVisualEffectType.Slow;
        }

        public bool GetIsActive()
        {
            return IsActive;
        }
    }
}
