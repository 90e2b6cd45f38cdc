/*
 * Holds a rarity value; R1 is both the initial value and the reset value.
 */
namespace BravoNor.Engine.Components
{
	public class Rarity : Component, Poolable, DeepCopyable
	{
		public RarityValue Value = RarityValue.R1;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			Value = RarityValue.R1;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			Value = ((Rarity)source).Value;
		}
	}
}
