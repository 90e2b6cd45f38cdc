/*
 * Plays a heal reaction: the hero nods, and the life view is healed using the player's entity and
 * the heal amount. The effect completes at once inside OnStarted.
 */
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Game {
    public class PlayerHealAnimation : EffectAnimation {
	
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public int PlayerId;
        public HeroView Hero;
        public LifeViewComponent Life;
        public int HealAmount;
        private bool IsComplete;

        public override bool IsCompleted() {
            return IsComplete;
        }

        public override bool CanYield() {
            return IsComplete;
        }

        protected override void OnStarted() {

            Hero.HeadNod();
            // The entity is looked up by PlayerId when the effect starts, and HealDamage receives
            // that entity along with the amount.
            Entity playerEntity = EntityModel.GetEntityById(PlayerId);
            Life.HealDamage( playerEntity, HealAmount );
            IsComplete = true;
            CompleteSignal.Dispatch ( this );
        }
    }
}
