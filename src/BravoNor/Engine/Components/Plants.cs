/*
 * A marker component with no data that implements Faction.
 */
namespace BravoNor.Engine.Components
{
	public class Plants : MarkerComponent, Faction { }
}
