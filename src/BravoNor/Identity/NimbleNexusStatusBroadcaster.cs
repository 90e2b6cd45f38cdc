namespace BravoNor.Identity
{
	/// <summary>
	/// Listens to the identity service's status while started, keeps the wrapper's State current
	/// and dispatches each status to the game.
	/// </summary>
	public class NimbleNexusStatusBroadcaster
	{
		[Inject]
		public NimbleNexus NimbleNexus { private get; set; }

		[Inject]
		public NimbleNexusStatusUpdatedSignal StatusUpdatedSignal { private get; set; }

		private NimbleBridge_NexusService.StatusUpdateListener Listener;

		/// <summary>
		/// Starting twice keeps the first listener.
		/// </summary>
		public void Start()
		{
			if (Listener != null)
			{
				return;
			}
			Listener = NimbleNexus.AddStatusUpdateListener(HandleStatusUpdated);
		}

		public void Stop()
		{
			if (Listener == null)
			{
				return;
			}
			NimbleNexus.RemoveStatusUpdateListener(Listener);
			Listener = null;
		}

		private void HandleStatusUpdated(NimbleBridge_NexusService.StatusInfo statusInfo)
		{
			NimbleNexus.State = statusInfo.status;
			StatusUpdatedSignal.Dispatch(statusInfo);
		}
	}
}
