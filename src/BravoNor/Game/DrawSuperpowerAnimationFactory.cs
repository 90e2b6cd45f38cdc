/*
 * Builds a RegularDrawSuperpowerAnimation through the injecting factory, then fills its hand, card
 * id and animation config from the given superblock hand view.
 */
namespace BravoNor.Game
{
    public class DrawSuperpowerAnimationFactory
    {

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        public virtual RegularDrawSuperpowerAnimation Create(SuperblockHandView superblockHandView, int cardId)
        {
            RegularDrawSuperpowerAnimation animation = AnimationFactory.CreateEffectAnimation<RegularDrawSuperpowerAnimation>();
            animation.Hand = superblockHandView;
            animation.CardId = cardId;
            animation.AnimationConfig = superblockHandView.GetDrawSuperblockAnimationConfig();

            return animation;
        }

    }
}
