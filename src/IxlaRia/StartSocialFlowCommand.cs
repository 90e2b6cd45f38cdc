using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	/// <summary>
	///	This command starts the social services bootstrap flow.
	/// 	The enabled components will be initiated in the following order:
	/// `Messaging Service` connection is setup.
	/// `PresenceService` connection is setup, when this is ready game will receive all offline and online
	///	friend updates after fetch is called in the view.
	/// `Inbox Service` is initialized.
	/// `Friend Notification Service` connection is setup.
	/// `Bootstrap done` is called to finish off with all the extra initialization.
	/// </summary>
	public class StartSocialFlowCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		///	This is a list of antelope components, in the order of their dependency on the other.
		/// </summary>
		List<Signal> listOfAntelopeComponentsToBeInitiated;

		[Inject] public IIxlaRiaConfig 							IxlaRiaConfig 							{ private get; set; }
		[Inject] public BootstrapController						BootstrapController						{ private get; set; }
		[Inject] public CustomMessageServiceSetupSignal 		CustomMessageServiceSetupSignal 		{ private get; set; }
		[Inject] public PresenceServiceSetupSignal 				PresenceServiceSetupSignal 				{ private get; set; }
		[Inject] public FriendNotificationsServiceSetupSignal	FriendNotificationsServiceSetupSignal	{ private get; set; }
		[Inject] public InboxInitializeSignal					InboxInitializeSignal					{ private get; set; }
		[Inject] public BootstrapDoneSignal 					BootstrapDoneSignal    					{ private get; set; }
		[Inject] public MessagingServiceConnectedSignal 		MessagingServiceConnectedSignal			{ private get; set; }
		[Inject] public PresenceServiceConnectedSignal 			PresenceServiceConnectedSignal			{ private get; set; }
		[Inject] public FriendNotificationsConnectedSignal 		FriendNotificationsConnectedSignal		{ private get; set; }
		[Inject] public InboxNotificationsConnectedSignal		InboxNotificationsConnectedSignal		{ private get; set; }
		
		/// <summary>
		///	This will initiate all the Antelope services based on the settings in IxlaRiaConfig.
		///	All components that have a flag in IxlaRiaConfig as `true`, a signal is added to `listOfAntelopeComponentsToBeInitiated` list.
		///	Next, The first Antelope components in the list is triggered, which will rest in wait for success/error signals
		/// </summary>
		public override void Execute()
		{
			// Retain keeps the command alive across the asynchronous connected signals. Release is
			// called once the final signal has been dispatched.
			Retain ();

			listOfAntelopeComponentsToBeInitiated = new List<Signal> ();

			//Setup the list of all signals for services in the correct order.
			if( IxlaRiaConfig.GetBool (GeneralConfigKey.EnableMessagingService ))
			{
				listOfAntelopeComponentsToBeInitiated.Add (CustomMessageServiceSetupSignal); 
				// Each listener is added only when its service is enabled, so disabled services
				// never advance the flow.
				MessagingServiceConnectedSignal.AddListener (OnMessagingServiceConnected);
			} 

			if( IxlaRiaConfig.GetBool (GeneralConfigKey.EnablePresenceService ))
			{
				listOfAntelopeComponentsToBeInitiated.Add (PresenceServiceSetupSignal); 
				PresenceServiceConnectedSignal.AddListener (OnPresenceServiceConnected);
			}

			// Inbox is queued before friends. The list order defines the startup order, because
			// each service starts only after the previous one reports connected.
			if( IxlaRiaConfig.GetBool (GeneralConfigKey.EnableInboxService ))
			{
				listOfAntelopeComponentsToBeInitiated.Add (InboxInitializeSignal); 
				InboxNotificationsConnectedSignal.AddListener (OnInboxNotificationsServiceConnected);
			}

			if( IxlaRiaConfig.GetBool (GeneralConfigKey.EnableFriendsService ))
			{
				listOfAntelopeComponentsToBeInitiated.Add (FriendNotificationsServiceSetupSignal); 
				FriendNotificationsConnectedSignal.AddListener (OnFriendsNotificationServiceConnected);
			}

			// The done signal is always last, so the list is never empty at the start. With every
			// service disabled, the first call dispatches BootstrapDoneSignal and releases the
			// command.
			listOfAntelopeComponentsToBeInitiated.Add (BootstrapDoneSignal); 

			//initiate the first one:
			InitiateNextService ();
		}

		private void OnMessagingServiceConnected()
		{
			// The listener is removed after advancing, so each connected signal advances the flow
			// at most once per run.
			InitiateNextService ();
			MessagingServiceConnectedSignal.RemoveListener (OnMessagingServiceConnected);
		}

		private void OnPresenceServiceConnected()
		{
			InitiateNextService ();
			PresenceServiceConnectedSignal.RemoveListener (OnPresenceServiceConnected);
		}

		private void OnFriendsNotificationServiceConnected()
		{
			InitiateNextService ();
			FriendNotificationsConnectedSignal.RemoveListener (OnFriendsNotificationServiceConnected);
		}

		private void OnInboxNotificationsServiceConnected()
		{
			InitiateNextService ();
			InboxNotificationsConnectedSignal.RemoveListener (OnInboxNotificationsServiceConnected);
		}

		/// <summary>
		///	This will initiate the next service in the list. This is triggered at the start of the flow
		/// and whenever a service reports that it is connected.
		///	
		///	Each successful component is removed from the list and once the list is empty the command is released.
		/// </summary>
		private void InitiateNextService()
		{
			//Reset our wait and attempts counters:
			BootstrapController.ResetRetryDelayAndAttempts ();

			//Continue processing antelope components
			if (listOfAntelopeComponentsToBeInitiated.Count > 0) 
			{
				// The item is dispatched and then removed, so index 0 always holds the next
				// component to start.
				listOfAntelopeComponentsToBeInitiated [0].Dispatch ();
				listOfAntelopeComponentsToBeInitiated.RemoveAt (0);

				// Release happens only after the last item, BootstrapDoneSignal, has been
				// dispatched.
				if (listOfAntelopeComponentsToBeInitiated.Count == 0) 
					Release ();
			}
		}
	}
}
