/*
 * Declares LaneCombatStartTrigger, a marker with no data that implements Trigger.
 */
namespace BravoNor.Engine.Components
{
	public class LaneCombatStartTrigger : MarkerComponent, Trigger
	{
	}
}
