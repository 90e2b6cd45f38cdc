using strange.extensions.command.impl;

namespace IxlaRia
{
    public class LoginToFacebookSignal : strange.extensions.signal.impl.Signal
    {
    }
    public class LoginToFacebookSignalSuccessful : strange.extensions.signal.impl.Signal
    {
    }
    public class LoginToFacebookSignalFailed : strange.extensions.signal.impl.Signal
    {
    }


	/// <summary>
	/// Runs when LoginToFacebookSignal fires and hands the work to the injected IxlaRiaWrapper.
	/// </summary>
	public class LoginToFacebookCommand : Command
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

		public LoginToFacebookCommand()
		{
		}

		public override void Execute()
		{
			this.IxlaRiaWrapper.LoginToFacebook();
		}
	}

}
