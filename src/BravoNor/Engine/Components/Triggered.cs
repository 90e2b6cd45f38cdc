/*
 * Three marker components with no data, distinguished only by their type.
 */
namespace BravoNor.Engine.Components
{
	public class Triggered:MarkerComponent
	{
	}

    public class TriggeredThisGame : MarkerComponent { }
    public class TriggeredThisTurn : MarkerComponent { }
}
