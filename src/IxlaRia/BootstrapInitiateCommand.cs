namespace IxlaRia
{
	/// <summary>
	///	This signal will trigger the command, `StartSocialFlowCommand`, to start the social services flow.
	/// </summary>
	public class StartSocialFlowSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="StartSocialFlowSignal"/> class.
		/// </summary>
		public StartSocialFlowSignal() {}
	}

	/// <summary>
	///	Initiates the bootstrap flow. Can be called multiple times by any user of Antelope for any service 
	/// so this command should only initiate the flow once.
	/// </summary>
	public class BootstrapInitiateCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		///	Gets or sets the controller.
		/// </summary>
		/// <value>
		///	The controller.
		/// </value>
		[Inject] public BootstrapController 	Controller 	{ get; set; }

		/// <summary>
		///	This is executed when the `StartIdentityFlowSignal` signal is emitted.
		/// </summary>
		public override void Execute()
		{
			// This only marks the flow as in progress. The identity initialization command bound
			// alongside it on StartIdentityFlowSignal does the actual setup.
			Controller.InitiateBootstrapFlow ();
		}
	}
}
