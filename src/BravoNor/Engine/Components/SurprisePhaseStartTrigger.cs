/*
 * A marker component with no data that implements Trigger.
 */
namespace BravoNor.Engine.Components
{
	public class SurprisePhaseStartTrigger : MarkerComponent, Trigger {}
}
