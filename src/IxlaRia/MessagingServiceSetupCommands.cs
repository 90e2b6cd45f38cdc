/*
 * Three commands drive the messaging connection. The setup command calls Connect on the injected
 * service, the failure command asks the bootstrap controller to retry setup, and the retry command
 * calls RetryConnect. None of them calls Retain, so each command finishes as soon as its single
 * call returns.
 */
namespace IxlaRia
{
	using strange.extensions.command.impl;
	using strange.extensions.signal.impl;

	public class CustomMessageServiceSetupSignal : Signal { }

	public class CustomMessageServiceSetupCommand : Command
	{
		public CustomMessageServiceSetupCommand() {}

		[Inject]
		public NimbleMessagingService MessagingService { get; set; }

		public override void Execute()
		{
			MessagingService.Connect();
		}
	}

	public class CustomMessageServiceSetupFailedCommand : Command
	{
		public CustomMessageServiceSetupFailedCommand() {}

		[Inject]
		public BootstrapController Controller { get; set; }

		public override void Execute()
		{
			Controller.RetrySetupMessagingService();
		}
	}

	public class CustomMessageServiceSetupRetryCommand : Command
	{
		public CustomMessageServiceSetupRetryCommand() {}

		[Inject]
		public NimbleMessagingService MessagingService { get; set; }

		public override void Execute()
		{
			MessagingService.RetryConnect();
		}
	}
}
