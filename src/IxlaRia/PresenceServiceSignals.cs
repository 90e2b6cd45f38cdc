namespace IxlaRia
{
	/// <summary>
	/// The `Presence Connected Signal` is emitted when the service is
	/// connected to the Nimble SDK service.
	/// Other service waits for this signal before they can setup their hooks into services.
	/// </summary>
	public class PresenceServiceConnectedSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="PresenceServiceConnectedSignal"/> class.
		/// </summary>
		public PresenceServiceConnectedSignal() {}
	}

	/// <summary>
	/// The `Setup Presence Failed` signal is emitted when the setting up
	/// of presence service has failed.
	/// </summary>
	public class SetupPresenceServiceFailedSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="SetupPresenceServiceFailedSignal"/> class.
		/// </summary>
		public SetupPresenceServiceFailedSignal() {}
	}

	/// <summary>
	///	This signal will trigger the command to retry the setup process
	///	for PresenceService.
	/// </summary>
	public class RetrySetupPresenceServiceSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="RetrySetupPresenceServiceSignal"/> class.
		/// </summary>
		public RetrySetupPresenceServiceSignal() {}
	}
}
