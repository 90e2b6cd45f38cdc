/*
 * Multiplier tied to a faction; pool reset and deep copy run the base Divider handling first and
 * then set Faction, with reset choosing Plants.
 */
namespace BravoNor.Engine.Components
{
	public class HeroHealthMultiplier : Multiplier
	{
		public FactionType Faction;

		public override void HandleReturnToPool(InstanceManager instanceManager)
		{
			base.HandleReturnToPool(instanceManager);
			Faction = FactionType.Plants;
		}

		public override void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			base.DeepCopyFrom(source, instanceManager);
			Faction = ((HeroHealthMultiplier)source).Faction;
		}
	}
}
