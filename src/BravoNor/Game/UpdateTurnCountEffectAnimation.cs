using BravoNor.CopernicusEvents;

namespace BravoNor.Game
{
    /// <summary>
    /// Hands the turn count reached in the shown history to the gameplay record, in step with the
    /// animations before it.
    /// </summary>
    public class UpdateTurnCountEffectAnimation : EffectAnimation
    {
        [Inject]
        public RecordTurnCountForMetricsSignal RecordTurnCountForMetricsSignal { private get; set; }

        public int TurnCount;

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
            RecordTurnCountForMetricsSignal.Dispatch(TurnCount);
            FinishAnimation();
        }
    }
}
