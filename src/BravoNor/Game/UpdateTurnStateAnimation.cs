namespace BravoNor.Game
{
    /// <summary>
    /// Shows the new turn phase as current once the animations queued before it have played.
    /// </summary>
    public class UpdateTurnStateAnimation : EffectAnimation
    {
        [Inject]
        public VisualTurnPhaseModel VisualTurnPhaseModel { private get; set; }

        public Turn NewTurnState;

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
            VisualTurnPhaseModel.ChangeTurnPhase(NewTurnState);
            FinishAnimation();
        }
    }
}
