namespace IxlaRia
{
	/// <summary>
	///	This signal will trigger the command for initiating `NimbleSdk` identity.
	/// </summary>
	public class StartIdentityFlowSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="StartIdentityFlowSignal"/> class.
		/// </summary>
		public StartIdentityFlowSignal() {}
	}
}
