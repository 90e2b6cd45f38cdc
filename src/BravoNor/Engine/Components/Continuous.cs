/*
 * Declares Continuous, a marker component with no data; its presence alone tags an entity.
 */
namespace BravoNor.Engine.Components
{
	public class Continuous : MarkerComponent
	{
	}
}
