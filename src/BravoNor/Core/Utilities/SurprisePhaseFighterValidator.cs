using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// In the surprise phase a fighter may be played only by a player allowed to; tricks, and
    /// every play of the other phases, pass.
    /// </summary>
    public class SurprisePhaseFighterValidator : Validator
    {
        [Inject]
        public EffectCollection Effects { private get; set; }
        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }

        public bool Validate(Play play, PoolableList<ServiceFailure> errors)
        {
            bool surprisePhase = Effects.HasNext() && Effects.Peek() is SurprisePhaseBlockingEffect;
            if (!surprisePhase || !CardTypeUtils.IsFighterCard(play.CardId))
            {
                return true;
            }
            var validator = Instances.Acquire<CanPlayFighterInSurprisePhaseValidator>();
            bool result = validator.Validate(play, errors);
            Instances.Return(validator);
            return result;
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        }
    }
}
