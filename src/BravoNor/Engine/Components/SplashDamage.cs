/*
 * Holds a splash damage amount that resets to zero when pooled and is copied as a plain int on
 * deep copy.
 */
namespace BravoNor.Engine.Components
{
    public class SplashDamage : Component, Poolable, DeepCopyable
    {
        public int DamageAmount;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            DamageAmount = 0;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            DamageAmount = ((SplashDamage)source).DamageAmount;
        }
    }
}
