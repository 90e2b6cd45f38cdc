namespace IxlaRia
{
	/// <summary>
	///	This `Antelope` signal will be triggered when the `Nimble User Session` is verified and established,
	///	which indicates that the game is connected to the `Nimble Sdk Services`.
	/// </summary>
	public class NimbleNexusReadySignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="NimbleNexusReadySignal"/> class.
		/// </summary>
		public NimbleNexusReadySignal() {}
	}

	/// <summary>
	///	This `Antelope` signal will be triggered when the `Nimble SDK` initialization has been invoked.
	/// </summary>
	public class OnNimbleInitializeInvokedSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OnNimbleInitializeInvokedSignal"/> class.
		/// </summary>
		public OnNimbleInitializeInvokedSignal() {}
	}

	/// <summary>
	/// This `Antelope` signal will be triggered when the authentication flow concludes without an Identity Authenticated 
	/// message.
	/// </summary>
	public class OnNimbleInitializeFailedWithoutIdentitySignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OnNimbleInitializeFailedWithoutIdentitySignal"/> class.
		/// </summary>
		public OnNimbleInitializeFailedWithoutIdentitySignal() {}
	}

	/// <summary>
	///	This Antelope signal will be triggered during the social service bootstrap flow if the AntelopeConfig file overrides the Antelope enable flag
	/// with the value of disabled. It will execute the final command in the Bootstrap flow, bypassing anything that requires more than a base authentication.
	/// </summary>
	public class StartDisabledSocialFlowSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="StartDisabledSocialFlowSignal"/> class.
		/// </summary>
		public StartDisabledSocialFlowSignal() {}
	}
}
