/*
 * Applies player damage entirely inside OnStarted and completes synchronously. It starts the
 * optional block meter animation, lowers the life view, and picks a massive or normal hero
 * reaction based on the amount. It dispatches the massive-damage and intensify signals when their
 * thresholds are met.
 */
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Game {
    public class PlayerDamageAnimation : EffectAnimation {
	
        [Inject]
        public GameIntensifySignal GameIntensifySignal { private get; set; }
        [Inject]
        public MassiveDamageSignal MassiveDamageSignal { private get; set; }

        public int PlayerId;
        public HeroView Hero;
        public LifeViewComponent Life;
        public int DamageAmount;
        public EffectAnimation BlockMeterAnimation;
        public bool SkipAvatarAnimation;
        private bool IsComplete;

        public override bool IsCompleted() {
            return IsComplete;
        }

        public override bool CanYield() {
            return IsComplete;
        }

        protected override void OnStarted() {
            if (BlockMeterAnimation != null) {
                BlockMeterAnimation.Start();
            }
            Life.TakeDamage( DamageAmount );
            // Four or more counts as massive. Damage 4 plays TakeMassiveDamage and dispatches
            // MassiveDamageSignal, while damage 3 plays only TakeDamage. SkipAvatarAnimation hides
            // the hero reaction but never the signal.
            if ( DamageAmount >= 4 ) {
                if (!SkipAvatarAnimation)
                {
                    Hero.TakeMassiveDamage(DamageAmount, Life.Health);
                }
                MassiveDamageSignal.Dispatch(PlayerId);
            } else if (!SkipAvatarAnimation) {
                Hero.TakeDamage(DamageAmount, Life.Health);
            }

            // Health is read after TakeDamage has been applied to the life view. Any value of 5 or
            // below dispatches the intensify signal on every damage event.
            if ( Life.Health <= 5 ) {
                GameIntensifySignal.Dispatch(PlayerId);
            }
            IsComplete = true;
            CompleteSignal.Dispatch( this );
        }
    }
}
