/*
 * Shows that a player has gained damage immunity by playing ArmorUp on the hero's avatar. The
 * effect completes at once inside OnStarted.
 */
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Game {
    public class PlayerDamageImmunityGrantedAnimation : EffectAnimation {
		
        public HeroView Hero;
        private bool IsComplete;
		
        public override bool IsCompleted() {
            return IsComplete;
        }
		
        public override bool CanYield() {
            return IsComplete;
        }
		
        protected override void OnStarted() {

            Hero.GetAvatar().ArmorUp();
            IsComplete = true;
            CompleteSignal.Dispatch ( this );
        }
    }
}
