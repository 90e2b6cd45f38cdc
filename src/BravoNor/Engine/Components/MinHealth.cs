/*
 * Declares MinHealth, a GrantableAbility subtype that adds no members of its own.
 */
namespace BravoNor.Engine.Components
{
	public class MinHealth : GrantableAbility
	{		
	}
}
