/*
 * Queues the opening hero animations for both players. MakeIntros adds one EffectAnimationGroup to
 * the queue with the configured hero intro delay as its DelayBetweenAnimations. Then, for each
 * player in turn, it adds that player's intro to the group and queues a separate life animation.
 * Because the group is queued first, it comes before both life animations in queue order.
 */
using strange.extensions.injector.api;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class HeroIntroMaker : MakeIntros
    {
        private readonly PlayerEntityFinder EntityFinder;
        private readonly GameModel Model;
        private readonly EffectAnimationFactory AnimFactory;
        private readonly EntityViewMapper ViewMapper;
        private readonly EffectAnimationQueue AnimQueue;
        private readonly GameConfig GameConfig;

        [Construct]
        public HeroIntroMaker(PlayerEntityFinder entityFinder, GameModel model, EffectAnimationFactory animFactory, EntityViewMapper viewMapper, EffectAnimationQueue animQueue, GameConfig gameConfig)
        {
            EntityFinder = entityFinder;
            Model = model;
            AnimFactory = animFactory;
            ViewMapper = viewMapper;
            AnimQueue = animQueue;
            GameConfig = gameConfig;
        }

        public void MakeIntros(IntroOrder order)
        {
            int opponentId = EntityFinder.GetOpponentId(Model.GetLocalPlayerFaction());
            int localPlayerId = Model.LocalPlayerId;

            // In the default order the opponent's intro is added before the local player's. With
            // LocalPlayerFirst the ids swap, so localPlayerId holds the opponent and the local
            // player's intro is added first.
            if (order == IntroOrder.LocalPlayerFirst)
            {
                localPlayerId = opponentId;
                opponentId = Model.LocalPlayerId;
            }

            EffectAnimationGroup animGroup = CreateAndAddAnimationGroup();

            CreateHeroAnimation(opponentId, animGroup);
            CreateHeroAnimation(localPlayerId, animGroup);
        }

        private EffectAnimationGroup CreateAndAddAnimationGroup()
        {
            EffectAnimationGroup animGroup = AnimFactory.CreateEffectAnimation<EffectAnimationGroup>();
            // Sets the group's DelayBetweenAnimations from GamePaceConfig.HeroIntroDelay.
            animGroup.DelayBetweenAnimations = GameConfig.GamePaceConfig.HeroIntroDelay;
            AnimQueue.AddAnimation(animGroup);
            return animGroup;
        }

        private void CreateHeroAnimation(int playerId, EffectAnimationGroup group)
        {
            HeroIntroEffectAnimation anim = CreateHeroAnimationForPlayer(playerId);
            group.AddAnimation(anim);
            // Life animations are queued on their own, after the group, rather than added to it.
            AddHeartAnimationForPlayer(playerId);
        }

        private void AddHeartAnimationForPlayer(int playerId)
        {
            HeroLifeAnimation heroLifeAnimation = AnimFactory.CreateEffectAnimation<HeroLifeAnimation>();
            PlayerView view = ViewMapper.GetViewObject<PlayerView>(playerId);
            heroLifeAnimation.Life = view.GetLifeView();
            heroLifeAnimation.PlayerId = playerId;
            AnimQueue.AddAnimation(heroLifeAnimation);
        }

        private HeroIntroEffectAnimation CreateHeroAnimationForPlayer(int playerId)
        {
            HeroIntroEffectAnimation heroIntroAnimation = AnimFactory.CreateEffectAnimation<HeroIntroEffectAnimation>();
            heroIntroAnimation.PlayerView = ViewMapper.GetViewObject<PlayerView>(playerId);
            return heroIntroAnimation;
        }
    }
}
