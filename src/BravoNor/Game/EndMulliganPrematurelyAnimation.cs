namespace BravoNor.Game
{
    /// <summary>
    /// Closes the local mulligan screen early if it is showing, using the card deleter and
    /// lifecycle manager to dispose of its contents. The animation completes and signals completion
    /// immediately, whether or not the screen was active.
    /// </summary>
    public class EndMulliganPrematurelyAnimation : EffectAnimation
    {
        [Inject]
        public NonEntityViewMapper ViewMapper {private get;set;}
        [Inject]
        public ObjectLifecycleManager Destroyer {private get;set;}
        [Inject]
        public CardViewDeleter CardDeleter {private get;set;}

        private bool IsComplete;

        public EndMulliganPrematurelyAnimation() { }

        public override bool IsCompleted() {return IsComplete;}
        public override bool CanYield() {return IsComplete;}

        protected override void OnStarted()
        {
            var mulliganView = ViewMapper.GetViewObject<MulliganView>(NonEntityViewId.LocalMulliganScreen);
            if(mulliganView.GetIsActive())
            {
                mulliganView.VisualEndMulligan();
                mulliganView.EndMulliganPrematurely(Destroyer, CardDeleter);
            }

            IsComplete = true;
            // Unlike the other animations here, this one dispatches CompleteSignal itself as soon
            // as it starts.
            CompleteSignal.Dispatch(this);
        }
    }
}
