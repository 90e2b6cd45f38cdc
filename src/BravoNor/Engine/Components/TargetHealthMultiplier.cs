/*
 * A Multiplier subclass with no added members, so it is distinct only as a component type.
 */
namespace BravoNor.Engine.Components
{
	public class TargetHealthMultiplier : Multiplier { }
}
