/*
 * Contract for a player's on-screen object. It combines the position, ability, health, player and
 * targeting interfaces with calls for idle state, winning and losing, emotes and power activation.
 * It also exposes the hero and life views, and builds sun and meter effect animations through a
 * factory the caller passes in.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public interface PlayerView : PositionedTarget, AbilityGrantableTarget, HealthTarget, PlayerTarget, TargetableViewObject
	{
		// Playing
		void SetIdle(IdleType idleType);
		HeroView GetHeroView();

		// Win and Lose
		void HandleLose ();
		void HandleWin ();

		// Emotes
		void HeadNod();
		void Celebrate();
		void Whoa();

		void PrimaryPowerActivate();
		void SecondaryPowerActivate();

		int GetPlayerId();
        void SetData(BravoNor.Engine.Entity playerEntity);
        bool IsLocal();

		LifeView GetLifeView();

        EffectAnimation CreateGainSunAnimation(EffectAnimationFactory factory, int amountGained, int availableSun);
        EffectAnimation CreateResetSunAnimation(EffectAnimationFactory factory, int availableSun);
        EffectAnimation CreateDeductSunAnimation(EffectAnimationFactory factory, DebuffInfo info);

        void SetNextMeterValue(int meterValue, int chargeAmount);
        EffectAnimation CreateChargeMeterAnimation(EffectAnimationFactory factory, int meterValue, int chargeAmount);
	}
}
