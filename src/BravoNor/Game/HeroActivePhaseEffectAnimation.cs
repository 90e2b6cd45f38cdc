/*
 * An instant animation that plays the active-hero sound for either the local or the opponent hero,
 * then marks itself complete and dispatches CompleteSignal within OnStarted.
 */
namespace BravoNor.Game
{
    public class HeroActivePhaseEffectAnimation : EffectAnimation
    {
        public bool IsLocal;
        private bool IsComplete;
        [Inject] public CurrentNodeConfigGrabber Graboid { private get; set; }
        [Inject] public SoundManagerInterface SoundManagerInterface { private get; set; }
        [Inject] public GameConfig Config { private get; set; }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        /// <summary>
        /// Returns the same flag as IsCompleted, so it is false until the animation has started.
        /// </summary>
        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            var heroId = GetHeroId();
            // The sound event name is "Meta_ActiveHero_" followed by the hero id.
            SoundManagerInterface.GenericSoundEvent("Meta_ActiveHero_" + heroId);
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }

        private string GetHeroId()
        {
            if (IsLocal)
            {
                // The hero id from the selection data is preferred. Only when it is null does the
                // code fall back to the current node config's player or opponent hero id.
                return Config.PlayerSelectionData.HeroId ?? Graboid.GrabCurrentConfig().PlayerConfig.HeroId;
            }

            return Config.OpponentSelectionData.HeroId ?? Graboid.GrabCurrentConfig().OpponentConfig.HeroId;
        }
    }
}
