/*
 * A Targets component with no added members, so it is a separate component type with the same
 * fields.
 */
namespace BravoNor.Engine.Components
{
	public class SecondaryTargets : Targets { }
}
