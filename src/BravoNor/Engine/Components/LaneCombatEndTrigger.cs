/*
 * Declares LaneCombatEndTrigger, a marker with no data that implements Trigger.
 */
namespace BravoNor.Engine.Components
{
	public class LaneCombatEndTrigger : MarkerComponent, Trigger
	{
	}
}
