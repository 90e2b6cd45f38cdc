namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Triggers when a card is moved to a position in a lane.
	/// This requires a lane.
	/// Although this component was named after the only trigger that triggers when a card moves, it now applies to other triggers like DrawCardTrigger and DiscardTrigger.
	/// Only DestroyedTrigger does not inherit from MoveTrigger.
	/// </summary>
	public class MoveTrigger : MarkerComponent, Trigger
	{
	}
}
