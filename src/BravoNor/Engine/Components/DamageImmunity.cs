/*
 * A grantable ability with a static helper that reports whether an entity holds an active damage
 * immunity.
 */
namespace BravoNor.Engine.Components
{
	public class DamageImmunity : GrantableAbility
	{
		public static bool IsImmuneToDamage(Entity entity)
		{
			DamageImmunity immuneComponent = entity.GetComponent<DamageImmunity>();
			// Returns false when the component is missing and when it is present but inactive.
			return (immuneComponent != null && immuneComponent.IsActive());
		}
	}

}
