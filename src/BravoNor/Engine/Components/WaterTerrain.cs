/*
 * A marker component with no data that implements Terrain.
 */
namespace BravoNor.Engine.Components
{
	public class WaterTerrain : MarkerComponent, Terrain {}
}
