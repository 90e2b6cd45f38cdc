using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	/// <summary>
	/// Builds the animation for an ability granted to a hero: gravestone spy updates the gravestones
	/// the player may inspect; no other ability shows on a hero.
	/// </summary>
	public static class AbilityGrantedToHeroAnimationFactory
	{
		public static EffectAnimation CreateAbilityGrantedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType, PlayerView player)
		{
			if (abilityType == GrantableAbilityType.GravestoneSpy)
			{
				var animation = factory.CreateEffectAnimation<GravestoneSpyGrantedAnimation>();
				animation.Player = player;
				return animation;
			}
			return factory.CreateEffectAnimation<NullEffectAnimation>();
		}
	}
}
