/*
 * Effect animation that plays a player's primary power activation. On start it looks up the
 * PlayerView for PlayerId, calls PrimaryPowerActivate and dispatches CompleteSignal straight away.
 * IsCompleted and CanYield return true unconditionally.
 */
using strange.extensions.injector.api;
using BravoNor.Common;

namespace BravoNor.Game
{
    public class PrimaryPowerActivateEffectAnimation : EffectAnimation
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
            playerView.PrimaryPowerActivate();

            CompleteSignal.Dispatch(this);
        }
    }
}
