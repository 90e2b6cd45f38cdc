/*
 * Adds no members to Service; only its distinct type sets it apart.
 */
using BravoNor.Engine;

namespace BravoNor.Core.Services
{
    public interface EndSuperblockService : Service
    {
    }
}
