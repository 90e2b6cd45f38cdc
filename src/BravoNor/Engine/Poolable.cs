/*
 * Called with the instance manager when an object goes back to a pool.
 */
namespace BravoNor.Engine
{
    public interface Poolable
    {
        void HandleReturnToPool(InstanceManager instanceManager);
    }
}
