/*
 * True only when health went from above zero to zero or below.
 */
namespace BravoNor.Core.Systems.Utilities
{
	public static class DamageUtility
	{
		public static bool DiedFromAttack (int originalHealth, int currentHealth)
		{
			return originalHealth > 0 && currentHealth <= 0;
		}
	}
}
