/*
 * Declares OncePerGameCondition, a marker with no data that implements Condition.
 */
namespace BravoNor.Engine.Components
{
	public class OncePerGameCondition : MarkerComponent, Condition
	{
	}
}
