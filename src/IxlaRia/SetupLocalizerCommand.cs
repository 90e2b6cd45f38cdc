namespace IxlaRia
{
	/// <summary>
	///	This signal is triggered to pass the social localizer implementation. Should only be triggered once during setup of
	/// Antelope components.
	/// </summary>
	public class SetupLocalizerSignal : strange.extensions.signal.impl.Signal<ISocialLocalizer>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SetupLocalizerSignal"/> class.
		/// </summary>
		public SetupLocalizerSignal() {}
	}

	/// <summary>
	/// This command passes the social localizer implementation to the localizer.
	/// </summary>
	/// <see cref="SetupLocalizerSignal"/>
	public class SetupLocalizerCommand : strange.extensions.command.impl.Command 
	{
		/// <summary>
		/// StrangeIoC injects the signal's payload for the command, so this is the value passed
		/// with SetupLocalizerSignal.
		/// </summary>
		[Inject] public ISocialLocalizer 	LocalizerInterface 	{ get; set; }
		[Inject] public ILocalizer 			Localizer 			{ get; set; }

		public override void Execute()
		{
			Localizer.SetSocialLocalizerInterface (LocalizerInterface);
		}
	}
}
