/*
 * Validates a concede: once the game is over it adds CANT_CONCEDE and fails, otherwise it passes
 * without touching the error list. It holds no per-use state, so returning it to the pool needs no
 * cleanup.
 */
using BravoNor.Engine;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;
using strange.extensions.injector;

namespace BravoNor.Core
{
    public class ConcedeValidator : Validator, Poolable
    {
        [Inject]
        public GameStateUtils GameStateUtils { private get; set; }

        public bool Validate(Play play, PoolableList<ServiceFailure> errors)
        {
            if (this.GameStateUtils.IsGameOver())
            {
                errors.Add(ServiceFailure.CANT_CONCEDE);
                return false;
            }
            return true;
        }

        // no-op
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        
        }
    }
}
