/*
 * A Multiplier that also names a faction. Both pooling and deep copying run the base Multiplier
 * logic first and then handle Faction, which pooling resets to Plants.
 */
namespace BravoNor.Engine.Components
{
	public class SunGainedMultiplier : Multiplier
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
			Faction = ((SunGainedMultiplier)source).Faction;
		}

	}
}
