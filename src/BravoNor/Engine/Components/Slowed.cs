/*
 * A marker component with no data; having it on an entity is all it conveys.
 */
namespace BravoNor.Engine.Components
{
	public class Slowed : MarkerComponent{}
}
