/*
 * Declares HighgroundTerrain, a marker with no data that also implements Terrain.
 */
namespace BravoNor.Engine.Components
{
	public class HighgroundTerrain : MarkerComponent, Terrain
	{
	}
}
