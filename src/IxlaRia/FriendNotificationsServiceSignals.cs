namespace IxlaRia
{
	/// <summary>
	/// The `Friend Notifications Connected Signal` is emitted when the service is
	/// connected to the Nimble SDK service.
	/// Other service waits for this signal before they can setup their hooks into services.
	/// </summary>
	public class FriendNotificationsConnectedSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="FriendNotificationsConnectedSignal"/> class.
		/// </summary>
		public FriendNotificationsConnectedSignal() {}
	}

	/// <summary>
	/// The `Setup Friend Notifications Failed` signal is emitted when the setting up
	/// of Friend Notifications service has failed.
	/// </summary>
	public class SetupFriendNotificationsServiceFailedSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="SetupFriendNotificationsServiceFailedSignal"/> class.
		/// </summary>
		public SetupFriendNotificationsServiceFailedSignal() {}
	}

	/// <summary>
	///	This signal will trigger the command to retry the setup process
	///	for FriendNotifications service.
	/// </summary>
	public class RetrySetupFriendNotificationsSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="RetrySetupFriendNotificationsSignal"/> class.
		/// </summary>
		public RetrySetupFriendNotificationsSignal() {}
	}
}
