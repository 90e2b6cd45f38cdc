/*
 * A TargetEntityFilter with no added members, so it is a separate component type with the same
 * fields.
 */
namespace BravoNor.Engine.Components
{
	public class SecondaryTargetFilter : TargetEntityFilter { }
}
