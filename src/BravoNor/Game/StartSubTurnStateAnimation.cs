namespace BravoNor.Game
{
    /// <summary>
    /// Shows a sub-turn (a target choice or a superblock play) as begun once the animations queued before it have played.
    /// </summary>
    public class StartSubTurnStateAnimation : EffectAnimation
    {
        [Inject]
        public VisualTurnPhaseModel VisualTurnPhaseModel { private get; set; }

        public SubTurn NewTurnState;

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
            VisualTurnPhaseModel.StartSubTurn(NewTurnState);
            FinishAnimation();
        }
    }
}
