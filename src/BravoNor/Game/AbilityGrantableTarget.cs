/*
 * View that builds an effect animation when an ability type is granted or removed, using a
 * supplied effect factory.
 */
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
	public interface AbilityGrantableTarget : ViewObject
	{
		EffectAnimation CreateAbilityGrantedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType);

		EffectAnimation CreateAbilityRemovedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType);
	}
}
