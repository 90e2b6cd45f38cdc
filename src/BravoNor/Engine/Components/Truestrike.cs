/*
 * A grantable ability with no members beyond those of its base class.
 */
using BravoNor.Engine.Components;
namespace BravoNor.Engine.Components
{
	public class Truestrike : GrantableAbility { }
}
