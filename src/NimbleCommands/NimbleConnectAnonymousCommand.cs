/*
 * Reads the anonymous key from config and, when it is present, initializes the Nexus service with
 * it and reports Success or FailNotConnected through the command delegate. Initialization also
 * registers HandlePersonaConflict, which wraps any conflict resolver the service hands back and
 * dispatches it on IdentityPersonaReportConflictSignal for listeners to resolve.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleConnectAnonymousSignal : strange.extensions.signal.impl.Signal<NimbleCommandDelegate> { }
	
	public class NimbleConnectAnonymousCommand : NimbleCommand
	{
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }
		
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public IdentityPersonaReportConflictSignal IdentityPersonaReportConflictSignal { private get; set; }
		
		public override void Execute()
		{
			string anonPhrase = IxlaRiaConfig.Get(GeneralConfigKey.NimbleAnonymousSecretKey);

			if (!string.IsNullOrEmpty(anonPhrase))
			{
                NimbleBridge_Error error = IxlaRiaWrapper.NimbleNexus.Initialize(anonPhrase, HandlePersonaConflict);
				// OnConnectSetup runs right after Initialize whether or not Initialize succeeded;
				// the error is checked only afterwards.
				global::IxlaRiaWrapper.Instance.OnConnectSetup();
				if (!NimbleErrorUtilities.IsSuccess(error))
				{
					NimbleCommandDelegate.Invoke(NimbleCommandStatus.FailNotConnected);
				}
				else
				{
					NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
				}
			}
			else
			{
				// An empty or missing key skips initialization entirely.
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
			}
		}
		
        void HandlePersonaConflict(NimbleBridge_NexusPersonaConflictResolver resolver)
		{
			PersonaConflictResolverWrapper resolverWrapper = new PersonaConflictResolverWrapper(resolver);
			IdentityPersonaReportConflictSignal.Dispatch(resolverWrapper);
		}
	}
}
