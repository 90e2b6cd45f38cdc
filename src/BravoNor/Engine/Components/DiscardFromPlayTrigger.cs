namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Triggers on card(s) being discarded from play for any reason.
	/// </summary>
	public class DiscardFromPlayTrigger : MarkerComponent, Trigger
	{
	}
}
