namespace IxlaRia
{
	/// <summary>
	///	This command is triggered after all components of social flow are done.
	/// Called when Antelope is disabled via central config override.
	/// </summary>
	public class BootstrapSocialDisabledDoneCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		///	Gets or sets the controller.
		/// </summary>
		/// <value>
		///	The controller.
		/// </value>
		[Inject] public BootstrapController Controller { get; set; }

		[Inject] public CachePlayerIdentitySignal CachePlayerIdentitySignal { get; set; }

		/// <summary>
		/// This command is triggered after all components of social flow are done.
		/// Called when Antelope is disabled via central config override.
		/// </summary>
		public override void Execute()
		{
			// With social services disabled, only the flag reset and the identity cache happen.
			// Friends, invites and presence are skipped.
			Controller.OnBootstrapFlowComplete ();
			CacheIdentity();
		}

		private void CacheIdentity()
		{
			CachePlayerIdentitySignal.Dispatch ();
		}
	}
}
