namespace IxlaRia
{
	/// <summary>
	/// This Antelope signal will be triggered when the age gate has completed
	/// </summary>
	public class AgeGateSelectionCompleteSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AgeGateSelectionCompleteSignal"/> class.
		/// </summary>
		public AgeGateSelectionCompleteSignal() {}
	}

	/// <summary>
	///	Fetch Coppa Info
	/// </summary>
	public class FetchCoppaInfoCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		/// Gets or sets the ixlaria user.
		/// </summary>
		/// <value>
		/// The ixlaria user.
		/// </value>
		[Inject] public IxlaRiaUser IxlaRiaUser { get; set; }

		/// <summary>
		/// Executes this command, checks COPPA compliance and writes it to the IxlaRiaUser object
		/// </summary>
		public override void Execute()
		{
			//Coppa Stuff
			System.DateTime? birthdate = NimbleBridge_AgeCompliance.getBirthdate();
			// With no birthdate, IsCoppaCompliant keeps whatever value it had before, so an
			// earlier result or the default stays in place.
			if(birthdate != null)
			{
				IxlaRiaUser.IsCoppaCompliant = NimbleBridge_AgeCompliance.isBirthdateCOPPACompliant(birthdate.Value); //COPPA info
			}
		}
	}
}
