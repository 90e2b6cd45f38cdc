using BravoNor.Application;

namespace BravoNor.Identity
{
	/// <summary>
	/// Starts broadcasting the identity service's status; IdentityChangedCommand stops it.
	/// </summary>
	public class InitializeNimbleNexusStatusBroadcasterCommand : TimedCommand
	{
		[Inject]
		public NimbleNexusStatusBroadcaster NimbleNexusStatusBroadcaster { private get; set; }

		protected override void OnExecute()
		{
			NimbleNexusStatusBroadcaster.Start();
		}
	}
}
