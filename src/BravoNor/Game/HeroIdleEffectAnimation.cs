/*
 * Effect animation that switches a player's hero to the given IdleType. On start it looks up the
 * PlayerView for PlayerId, calls SetIdle and dispatches CompleteSignal straight away. IsCompleted
 * and CanYield return true unconditionally.
 */
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class HeroIdleEffectAnimation : EffectAnimation
    {
        [Inject]
        public EntityViewMapper EntityViewMap { private get; set; }

        public int PlayerId;
        public IdleType IdleType;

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
            playerView.SetIdle(IdleType);

            CompleteSignal.Dispatch(this);
        }
    }
}
