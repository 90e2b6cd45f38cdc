/*
 * Builds the group animation played when a granted ability is taken away from one card. The group
 * holds three children: one that tells the card view about the removal, a frame icon swap marked
 * as a removal, and an animation that the card's avatar supplies through its own removal factory.
 * Every child is made with the same EffectAnimationFactory and is tied to the card's entity id.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public class CardAbilityRemovedAnimationFactory
    {
		private readonly CardView Card;

		public CardAbilityRemovedAnimationFactory(CardView card)
        {
			Card = card;
		}

		public EffectAnimation CreateAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType)
        {
			EffectAnimationGroup removeGrantAbilityAnimation = factory.CreateEffectAnimation<EffectAnimationGroup>();

			EffectAnimation removeAbilityAnimation = CreateAbilityAnimation(abilityType, factory);
			CardViewSwapIconsAnimation removeFromFrameAnimation = CreateFrameIconAnimation(abilityType, factory);
			EffectAnimation removeFromAvatarAnimation = CreateAvatarIconAnimation(abilityType, factory);

			removeGrantAbilityAnimation.AddAnimation(removeAbilityAnimation);
			removeGrantAbilityAnimation.AddAnimation(removeFromFrameAnimation);
			removeGrantAbilityAnimation.AddAnimation(removeFromAvatarAnimation);

			return removeGrantAbilityAnimation;
		}

		private EffectAnimation CreateAbilityAnimation(GrantableAbilityType abilityType, EffectAnimationFactory factory)
        {
			RemoveGrantableAbilityAnimation removeAbilityAnimation =
				factory.CreateEffectAnimation<RemoveGrantableAbilityAnimation>();

			removeAbilityAnimation.CardId = Card.GetCardEntityId();
			removeAbilityAnimation.AbilityType = abilityType;
			return removeAbilityAnimation;
		}

		private CardViewSwapIconsAnimation CreateFrameIconAnimation(GrantableAbilityType abilityType, EffectAnimationFactory factory)
        {
			CardViewSwapIconsAnimation removeIconAnimation =
				factory.CreateEffectAnimation<CardViewSwapIconsAnimation>();

			removeIconAnimation.CardId = Card.GetCardEntityId();
			removeIconAnimation.GrantableAbilityType = abilityType;
			// This flag is what separates the frame icon step here from the one built when an
			// ability is granted.
			removeIconAnimation.IsRemove = true;
			return removeIconAnimation;
		}

		private EffectAnimation CreateAvatarIconAnimation(GrantableAbilityType abilityType, EffectAnimationFactory factory)
		{
			int cardId = Card.GetCardEntityId();
			CardAvatarView avatar = Card.GetAvatar();

			// The avatar decides which factory builds its removal visuals; CardAvatarViewComponent
			// resolves it once in Awake, naming NullRemoveGrantAbilityAnimationFactory as the
			// default type.
			RemoveGrantAbilityAnimationFactory grantAbilityFactory = avatar.GetRemoveGrantAbilityAnimationFactory();

			EffectAnimation removeIconAnimation =
				grantAbilityFactory.CreateAnimation(factory, cardId, abilityType);
			return removeIconAnimation;
        }
	}
}
