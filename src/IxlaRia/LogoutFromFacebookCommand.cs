using strange.extensions.command.impl;

namespace IxlaRia
{
    public class LogoutFromFacebookSignal : strange.extensions.signal.impl.Signal
    {
    }
    public class LogoutFromFacebookSignalSuccessful : strange.extensions.signal.impl.Signal
    {
    }


	/// <summary>
	/// Runs when LogoutFromFacebookSignal fires and hands the work to the injected IxlaRiaWrapper.
	/// </summary>
	public class LogoutFromFacebookCommand : Command
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

		public LogoutFromFacebookCommand()
		{
		}

		public override void Execute()
		{
			this.IxlaRiaWrapper.LogoutOfFacebook();
		}
	}

}
