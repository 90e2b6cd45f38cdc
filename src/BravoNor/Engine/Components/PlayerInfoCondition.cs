/*
 * Extends EntityFilter with a faction; each override runs the base method first, then resets the
 * faction to Plants or copies it.
 */
namespace BravoNor.Engine.Components
{
	public class PlayerInfoCondition : EntityFilter, Condition
	{
		public FactionType Faction = FactionType.Plants;

		public override void HandleReturnToPool(InstanceManager instanceManager)
		{
			base.HandleReturnToPool(instanceManager);
			Faction = FactionType.Plants;
		}

		public override void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			base.DeepCopyFrom(source, instanceManager);
			Faction = ((PlayerInfoCondition)source).Faction;
		}
	}
}
