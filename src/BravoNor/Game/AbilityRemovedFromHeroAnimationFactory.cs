using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	/// <summary>
	/// Builds the animation for an ability removed from a hero: gravestone spy updates the gravestones
	/// the player may inspect; no other ability shows on a hero.
	/// </summary>
	public static class AbilityRemovedFromHeroAnimationFactory
	{
		public static EffectAnimation CreateAbilityRemovedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType, PlayerView player)
		{
			if (abilityType == GrantableAbilityType.GravestoneSpy)
			{
				var animation = factory.CreateEffectAnimation<GravestoneSpyRemovedAnimation>();
				animation.Player = player;
				return animation;
			}
			return factory.CreateEffectAnimation<NullEffectAnimation>();
		}
	}
}
