namespace IxlaRia
{
	/// <summary>
	/// This will take care of resetting the wait time and attempts once the messaging service is connected.
	/// </summary>
	public class BootstrapComponentConnectedCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		/// Gets or sets the Controller.
		/// </summary>
		/// <value>
		/// The controller.
		/// </value>
		[Inject] public	BootstrapController Controller 	{ get; set; }

		/// <summary>
		///	This receives the success signal emitted after a component is connected. 
		///	It will reset the wait time and attempts to connect to the Antelope service.
		/// </summary>
		/// <seealso cref="strange.extensions.command.api.ICommand.Execute()" />
		public override void Execute()
		{
			// Any component connecting resets the shared backoff, so the next component's first
			// retry starts from the initial delay again.
			Controller.ResetRetryDelayAndAttempts ();
		}
	}

}
