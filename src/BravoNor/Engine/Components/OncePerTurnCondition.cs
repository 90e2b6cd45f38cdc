/*
 * Declares OncePerTurnCondition, a marker with no data that implements Condition.
 */
namespace BravoNor.Engine.Components
{
	public class OncePerTurnCondition : MarkerComponent, Condition
	{
	}
}
