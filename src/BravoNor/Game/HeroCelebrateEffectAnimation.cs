/*
 * Effect animation that makes a player's hero celebrate. On start it looks up the PlayerView for
 * PlayerId, calls Celebrate and dispatches CompleteSignal straight away. IsCompleted and CanYield
 * return true unconditionally.
 */
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class HeroCelebrateEffectAnimation : EffectAnimation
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
            playerView.Celebrate();
            CompleteSignal.Dispatch(this);
        }
    }
}
