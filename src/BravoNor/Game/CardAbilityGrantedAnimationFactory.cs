/*
 * Builds the group animation shown when an ability is granted to one card. The group has two
 * children: one that tells the card view about the grant and one that swaps the ability icon on
 * the card frame. Both children are made by the supplied EffectAnimationFactory, and both copy the
 * card's entity id when they are built.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public class CardAbilityGrantedAnimationFactory
    {
		private readonly CardView Card;

		public CardAbilityGrantedAnimationFactory(CardView card)
        {
			Card = card;
		}

		public EffectAnimation CreateAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType)
        {
			EffectAnimationGroup grantAbilityAnimation = factory.CreateEffectAnimation<EffectAnimationGroup>();

			EffectAnimation addGrantableAbilityToEngine = CreateAbilityAnimation(abilityType, factory);
			EffectAnimation addIconToCardFrame = CreateIconAnimation(abilityType, factory);

			grantAbilityAnimation.AddAnimation(addGrantableAbilityToEngine);
			grantAbilityAnimation.AddAnimation(addIconToCardFrame);
			
			return grantAbilityAnimation;
		}

		private EffectAnimation CreateAbilityAnimation(GrantableAbilityType abilityType, EffectAnimationFactory factory)
        {
			AddGrantableAbilityAnimation grantableAbilityAnimation = 
				factory.CreateEffectAnimation<AddGrantableAbilityAnimation>();

			grantableAbilityAnimation.CardId = Card.GetCardEntityId();
			grantableAbilityAnimation.AbilityType = abilityType;
			return grantableAbilityAnimation;
		}

		private EffectAnimation CreateIconAnimation(GrantableAbilityType abilityType, EffectAnimationFactory factory)
        {
			CardViewSwapIconsAnimation addFrameIconAnimation = factory.CreateEffectAnimation<CardViewSwapIconsAnimation>();
			// IsRemove is left unset here, while the removal factory sets it to true on this same
			// animation type.
			addFrameIconAnimation.CardId = Card.GetCardEntityId();
			addFrameIconAnimation.GrantableAbilityType = abilityType;
			return addFrameIconAnimation;
		}
	}
}
