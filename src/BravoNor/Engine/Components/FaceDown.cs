/*
 * Declares FaceDown, a marker component with no data that tags an entity.
 */
namespace BravoNor.Engine.Components
{
	public class FaceDown : MarkerComponent
	{
	}
}
