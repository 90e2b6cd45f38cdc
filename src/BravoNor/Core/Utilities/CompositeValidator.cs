using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Passes a play only when every validator it holds does, stopping at the first that fails.
    /// It returns its validators to the pool with itself.
    /// </summary>
    public class CompositeValidator : Validator
    {
        private readonly List<Validator> Validators = new List<Validator>();

        public void Add(Validator validator)
        {
            Validators.Add(validator);
        }

        public bool Validate(Play play, PoolableList<ServiceFailure> errors)
        {
            foreach (Validator validator in Validators)
            {
                if (!validator.Validate(play, errors))
                {
                    return false;
                }
            }
            return true;
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            foreach (Validator validator in Validators)
            {
                instanceManager.Return(validator);
            }
            Validators.Clear();
        }
    }
}
