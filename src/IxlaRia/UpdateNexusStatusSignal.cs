namespace IxlaRia
{
	/// <summary>
	/// Signal is emitted any time Antelope received information about the state of the Nexus connection.
	/// This signal contains the status of the connection and may be used to react to Nexus related events.
	/// </summary>
	public class UpdateNexusStatusSignal : strange.extensions.signal.impl.Signal<NimbleBridge_NexusService.StatusInfo>
	{

	}
}
