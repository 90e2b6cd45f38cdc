/*
 * Registers the challenge signals and ChallengeManager with the container, then binds challenge
 * signals to their commands. Accept, decline, invite, auto-decline, metadata, clear and
 * invite-received each map to one command, and status changes also feed telemetry. The mediator
 * step binds nothing.
 */
namespace IxlaRia
{
	public class ChallengeBinder :  BinderHelper
	{
		/// <summary>
		///	This allows us to bind signals to injections.
		/// </summary>
		public override void BindInjections()
		{
			// Challenge Core Signals
			BindTypeToSingleton<ChallengeReadyForPlaySignal>();
			// This signal and ChallengeReadyForPlaySignal are registered but have no command
			// binding in this binder.
			BindTypeToSingleton<ChallengeGetReadyForPlaySignal>();			
			BindTypeToSingleton<ChallengeSetLocalMetadataSignal>();			
			BindTypeToSingleton<ChallengeClearSignal>();
			
			// The challenge commands rely on sharing this manager's state, which holds only if the
			// binding yields one instance.
			BindTypeToSingleton<ChallengeManager>();
			BindTypeToSingleton<ChallengeAcceptSignal>();
			BindTypeToSingleton<ChallengeDeclineSignal>();
			BindTypeToSingleton<ChallengeInviteSignal>();
			BindTypeToSingleton<ChallengeAutoDeclineSignal>();
			BindTypeToSingleton<ChallengeOnInviteReceivedSignal>();			
			BindTypeToSingleton<OnChallengeStatusChangedSignal>();
		}
		
		/// <summary>
		///	This allows us to bind signals to mediators.
		/// </summary>
		public override void BindMediators()
		{
		}
		
		/// <summary>
		/// This allows us to bind signals to commands.
		/// </summary>
		public override void BindCommands()
		{	
			// Challenge Core Commands
			BindSignalToCommand<OnChallengeMessageRecievedSignal,ChallengeEventRecordRecievedCommand >();
			
			// Each status change dispatched on this signal also runs the telemetry command.
			BindSignalToCommand<OnChallengeStatusChangedSignal,ChallengeSendNimbleTelemetryCommand >();

			BindSignalToCommand<ChallengeAcceptSignal,ChallengeAcceptCommand >();
			BindSignalToCommand<ChallengeDeclineSignal,ChallengeDeclineCommand >();
			BindSignalToCommand<ChallengeInviteSignal,ChallengeInviteCommand >();
			BindSignalToCommand<ChallengeAutoDeclineSignal,ChallengeAutoDeclineCommand >();
			BindSignalToCommand<ChallengeSetLocalMetadataSignal,ChallengeSetLocalMetadataCommand >();
			BindSignalToCommand<ChallengeClearSignal,ChallengeClearCommand >();
			BindSignalToCommand<ChallengeOnInviteReceivedSignal,ChallengeOnInviteReceivedCommand >();
			
			// These toast and compatibility signals are bound to commands but are not registered
			// in BindInjections above.
			BindSignalToCommand<ChallengeShowToastSignal,ChallengeShowToastCommand >();
			BindSignalToCommand<ChallengeShowOpponentIncompatibleToastSignal,ChallengeShowOpponentIncompatibleToastCommand >();

			BindSignalToCommand<ChallengeOpponentCompatibilityTestSignal,ChallengeOpponentCompatibilityTestCommand>();
		}
	}
}
