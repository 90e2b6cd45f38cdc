/*
 * A component that pairs a modifiable sun amount with the amount used so far. The Amount object is
 * readonly and reused across pooling. Returning to the pool zeroes the usage and the base value
 * and returns the modifiers instead of replacing the object. The constants give a floor of 0 and a
 * group id string.
 */
using BravoNor.Engine.Components.Data;
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
	public class SunCounter : Component, Poolable, DeepCopyable
	{
		public const int SUN_FLOOR = 0;
		public const string TURN_COUNT_GROUP_ID = "turn";
		public readonly ModifiableInt Amount = new ModifiableInt();
		public int AmountUsed;
        
		public SunCounter()
		{
		}

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
			AmountUsed = 0;
			Amount.BaseValue = 0;
			Amount.ReturnModifiersToPool(instanceManager);
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
			AmountUsed = ((SunCounter)source).AmountUsed;
			Amount.DeepCopyFrom(((SunCounter)source).Amount, instanceManager);
		}
	}
}
