namespace BravoNor.Game
{
    /// <summary>
    /// Shows the current sub-turn as over once the animations queued before it have played.
    /// </summary>
    public class EndSubTurnStateAnimation : EffectAnimation
    {
        [Inject]
        public VisualTurnPhaseModel VisualTurnPhaseModel { private get; set; }

        public override bool IsCompleted()
        {
            return IsStarted;
        }

        public override bool CanYield()
        {
            return IsStarted;
        }

        protected override void OnStarted()
        {
            VisualTurnPhaseModel.EndSubTurn();
            FinishAnimation();
        }
    }
}
