namespace IxlaRia
{
	/// <summary>
	///	This signal is emitted when the setup of `Nimble Messaging Service` is a failure.
	/// </summary>
	public class SetupMessagingServiceFailedSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="SetupMessagingServiceFailedSignal"/> class.
		/// </summary>
		public SetupMessagingServiceFailedSignal() {}
	}

	/// <summary>
	///	This signal will trigger the command, to retry the setup process for Messaging Service.
	/// </summary>
	public class RetrySetupMessagingServiceSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="RetrySetupMessagingServiceSignal"/> class.
		/// </summary>
		public RetrySetupMessagingServiceSignal() {}
	}

}
