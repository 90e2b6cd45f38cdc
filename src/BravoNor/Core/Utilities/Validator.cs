/*
 * Declares a poolable check on a play that adds failures to a pooled list.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Utilities
{
    public interface Validator : Poolable
    {
        bool Validate(Play play, PoolableList<ServiceFailure> errors);
    }
}
