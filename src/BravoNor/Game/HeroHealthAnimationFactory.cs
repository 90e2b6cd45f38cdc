/*
 * Builds the tutorial animation for the hero-health prefab by creating a TutorialAnimation through
 * the given factory and setting its PrefabPath to the fixed path below.
 */
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public static class HeroHealthAnimationFactory
    {
        private const string PREFAB_PATH = "Prefabs/FTUE/InGame/HeroHealthTutorial";

        public static EffectAnimation CreateAnimation(EffectAnimationFactory factory)
        {
            TutorialAnimation anim = factory.CreateEffectAnimation<TutorialAnimation>();
            anim.PrefabPath = PREFAB_PATH;
            return anim;
        }
    }
}
