/*
 * Effect that carries an ability group id, which starts at -1, is reset on return to the pool and
 * is copied from the source in DeepCopyFrom.
 */
namespace BravoNor.Engine.Effects
{
    public class TriggeredAbilityStartEffect : NonBlockingEffect
    {
        public int AbilityGroupId = -1;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            // Restores the -1 the field starts with, so a reused instance matches a new one.
            AbilityGroupId = -1;
            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            AbilityGroupId = ((TriggeredAbilityStartEffect) source).AbilityGroupId;
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
