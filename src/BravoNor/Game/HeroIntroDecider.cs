/*
 * Chooses how hero intros are made for the current node. When the node config sets
 * DelayHeroIntros, Decide returns a NullMakeIntros. Otherwise it returns a new HeroIntroMaker
 * built from the services this decider received. The constructor keeps those services only so
 * Decide can pass them on; the config grabber is used only to read the node config.
 */
using strange.extensions.injector.api;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class HeroIntroDecider : IntroDecider
    {
        private readonly PlayerEntityFinder Finder;
        private readonly GameModel Model;
        private readonly EffectAnimationFactory AnimFactory;
        private readonly EntityViewMapper ViewMapper;
        private readonly EffectAnimationQueue AnimQ;
        private readonly CurrentNodeConfigGrabber Graboid;
        private readonly GameConfig GameConfig;

        [Construct]
        public HeroIntroDecider(PlayerEntityFinder finder, GameModel model, EffectAnimationFactory animationFactory, EntityViewMapper viewMapper, EffectAnimationQueue animQueue, CurrentNodeConfigGrabber graboid, GameConfig gameConfig)
        {
            Finder = finder;
            Model = model;
            AnimFactory = animationFactory;
            ViewMapper = viewMapper;
            AnimQ = animQueue;
            Graboid = graboid;
            GameConfig = gameConfig;
        }

        public MakeIntros Decide()
        {
            // The node config is read on every Decide call, so the choice follows whichever node
            // is current at that moment.
            BravoNor.Core.Data.NodeConfig nodeConfig = Graboid.GrabCurrentConfig();
            bool skipHeroIntro = nodeConfig.DelayHeroIntros;

            if (skipHeroIntro)
                return new NullMakeIntros();

            return new HeroIntroMaker(Finder, Model, AnimFactory, ViewMapper, AnimQ, GameConfig);
        }
    }
}
