/*
 * Effect animation that plays a player's hero "whoa" reaction. On start it looks up the PlayerView
 * for PlayerId, calls Whoa and dispatches CompleteSignal straight away. IsCompleted and CanYield
 * return true unconditionally.
 */
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class HeroWhoaEffectAnimation : EffectAnimation
    {
        [Inject]
        public EntityViewMapper EntityViewMap { private get; set; }

        public int PlayerId;

        public override bool IsCompleted()
        {
            return true;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            PlayerView playerView = EntityViewMap.GetViewObject<PlayerView>(PlayerId);
            playerView.Whoa();
            CompleteSignal.Dispatch(this);
        }
    }
}
