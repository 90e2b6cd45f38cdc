using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Game
{
    /// <summary>
    /// Keeps the card being placed by a triggered effect in the target selection model: while the
    /// effect waits for its second target (the place), the card is the one picked as its first
    /// target; in any other input state no card is selected.
    /// </summary>
    public class UpdateTargetSelectionModelCommand : HeroesCommand
    {
        [Inject]
        public GameInputState GameInputState { private get; set; }

        [Inject]
        public TargetSelectionModel TargetSelectionModel { private get; set; }

        [Inject]
        public GameFacadeDecider GameFacadeDecider { private get; set; }

        public override void Execute()
        {
            TargetSelectionModel.CardId = Entity.INVALID_ID;
            if (GameInputState != GameInputState.SelectTriggeredEffectSecondaryTarget)
            {
                return;
            }
            var blockingEffect = GameFacadeDecider.GetGameFacade().GetCurrentBlockingEffect() as ChooseTargetBlockingEffect;
            if (blockingEffect != null)
            {
                TargetSelectionModel.CardId = blockingEffect.TargetId;
            }
        }
    }
}
