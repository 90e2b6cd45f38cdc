namespace BravoNor.Game
{
    /// <summary>
    /// Fire-and-forget: sends the player's hero block out of its idle pose, once the block has
    /// drawn its superpower card, and completes immediately.
    /// </summary>
    public class FinishBlockAnimation : EffectAnimation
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
            HeroBlockAnimator blockAnimator = playerView != null ? playerView.GetHeroView().GetBlockAnimator() : null;
            if (blockAnimator != null)
            {
                blockAnimator.SetTrigger(AnimatorParameters.ExitTrigger);
            }

            CompleteSignal.Dispatch(this);
        }
    }
}
