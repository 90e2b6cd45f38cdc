/*
 * View whose health can be set and which builds damage and heal animations through a supplied
 * effect factory.
 */
using BravoNor.Common;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public interface HealthTarget : ViewObject
	{
		void SetHealth(int knownHealth);

		/// <summary>
		/// Takes both the damage and the absolute health, plus a flag to skip the avatar animation.
		/// </summary>
		EffectAnimation CreateTakeDamageAnimation(EffectAnimationFactory factory, int damage, int absoluteHealth, bool skipAvatarAnimation);

		EffectAnimation CreateHealAnimation(EffectAnimationFactory factory, int healAmount);
	}
}
