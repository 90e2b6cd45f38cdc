/*
 * Hero damage data: player id, damage amount and health remaining.
 */
namespace BravoNor.Game
{
	public struct HeroDamageDatabag
	{
		public int PlayerId;

		public int DamageAmount;

		public int HealthRemaining;
	}
}
