/*
 * Declares DeckElement, a marker component with no data that tags an entity.
 */
namespace BravoNor.Engine.Components
{
	public class DeckElement : MarkerComponent
	{
	}
}
