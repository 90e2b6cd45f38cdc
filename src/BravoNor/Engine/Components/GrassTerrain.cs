namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Marker terrain: the lane has grass terrain.
	/// </summary>
	public class GrassTerrain : MarkerComponent, Terrain
	{
	}
}
