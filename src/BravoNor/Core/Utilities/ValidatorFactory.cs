using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Builds the validators a play is checked with, from the pool; the caller returns them.
    /// </summary>
    public class ValidatorFactory
    {
        [Inject]
        public InstanceManager Instances { private get; set; }

        /// <summary>
        /// A card play: the card is the player's and in their hand, they can pay for it, and its
        /// place and targets are open to it.
        /// </summary>
        public virtual Validator CreatePlayCardValidator()
        {
            var validator = Instances.Acquire<CompositeValidator>();
            validator.Add(Instances.Acquire<CardInHandValidator>());
            validator.Add(Instances.Acquire<SunCostValidator>());
            AddPlacementValidators(validator);
            return validator;
        }

        /// <summary>
        /// A play forced through from outside the rules: only where the card goes is checked.
        /// </summary>
        public virtual Validator CreateForceToPlayCardValidator()
        {
            var validator = Instances.Acquire<CompositeValidator>();
            AddPlacementValidators(validator);
            return validator;
        }

        public virtual Validator CreateLaneValidator()
        {
            return Instances.Acquire<FighterLaneValidator>();
        }

        private void AddPlacementValidators(CompositeValidator validator)
        {
            validator.Add(Instances.Acquire<FighterLaneValidator>());
            validator.Add(Instances.Acquire<SurprisePhaseFighterValidator>());
            validator.Add(Instances.Acquire<EnvironmentValidator>());
            validator.Add(Instances.Acquire<OneTimeEffectValidator>());
        }
    }
}
