/*
 * Tracks health as a modifiable maximum minus the damage taken; damage accumulates, and the
 * current value is computed on demand.
 */
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Utilities;
namespace BravoNor.Engine.Components
{
	public class Health : Component, Poolable, DeepCopyable
	{
		public const int HEALTH_FLOOR = 0;

		public ModifiableInt MaxHealth = new ModifiableInt();
		public int CurrentDamage;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			MaxHealth.BaseValue = 0;
			// The modifiers are handed back to the instance pool rather than just cleared.
			MaxHealth.ReturnModifiersToPool(instanceManager);
			CurrentDamage = 0;
		}

		public void TakeDamage(int damageAmount)
		{
			CurrentDamage += damageAmount;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			CurrentDamage = ((Health)source).CurrentDamage;
			MaxHealth.DeepCopyFrom(((Health)source).MaxHealth, instanceManager);
		}

		public int CalculateHealth()
		{
			// Example: a computed maximum of 5 with 3 damage gives 2.
			return ModifiableIntCalculator.CalculateValue(MaxHealth) - CurrentDamage;
		}
	}
}
