/*
 * Reconnects the real-time services one at a time after the socket is lost. On socket loss the
 * controller starts a pass unless one is already running. InitiateReconnectServicesCommand queues
 * a reconnect signal for each enabled service plus a final done signal, and advances as each
 * service reports back. Failed presence or notification reconnects, and the messaging retry
 * command, schedule a delayed redispatch through the controller's growing delay. The done command
 * clears the in-progress flag. ReconnectBinder wires the signals, commands and shared singletons.
 */
using System.Collections.Generic;
using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace IxlaRia
{
	/// <summary>
	/// Part 1
	/// </summary>
	public class InitiateReconnectServicesSignal : Signal { }
	/// <summary>
	/// Builds the ordered queue of reconnect signals and moves one step forward each time a
	/// reconnected signal fires. The command stays retained until the done signal has been
	/// dispatched.
	/// </summary>
	public class InitiateReconnectServicesCommand : Command
	{
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }

		[Inject]
		public ReconnectMessagingServiceSignal ReconnectMessagingServiceSignal { private get; set; }

		[Inject]
		public ReconnectPresenceServiceSignal ReconnectPresenceServiceSignal { private get; set; }

		[Inject]
		public ReconnectNotificationServiceSignal ReconnectNotificationServiceSignal { private get; set; }

		[Inject]
		public InboxNotificationServiceConnectSignal InboxNotificationServiceConnectSignal { private get; set; }

		[Inject]
		public MessagingServiceReconnectedSignal MessagingServiceReconnectedSignal { private get; set; }

		[Inject]
		public PresenceServiceReconnectedSignal PresenceServiceReconnectedSignal { private get; set; }

		[Inject]
		public NotificationServiceReconnectedSignal NotificationServiceReconnectedSignal { private get; set; }

		[Inject]
		public InboxNotificationsConnectedSignal InboxNotificationsConnectedSignal { private get; set; }

		[Inject]
		public ReconnectRTMComponentsDoneSignal ReconnectRTMComponentsDoneSignal { private get; set; }

		[Inject]
		public ReconnectRTMComponentsController ReconnectController { private get; set; }

		/// <summary>
		/// Signals still waiting to be dispatched. Index 0 is always the next one, and the done
		/// signal is always last.
		/// </summary>
		private List<Signal> ListOfAntelopeComponentsToReconnect;

		public override void Execute()
		{
			// Retain keeps the command alive across the reconnected events. InitiateNextService
			// calls Release once the queue is empty.
			Retain();
			ListOfAntelopeComponentsToReconnect = new List<Signal>();
			// The queue order is messaging, presence, notifications, then inbox. Each enabled
			// service also gets a listener for its reconnected signal, which removes itself on
			// first use.
			if (IxlaRiaConfig.GetBool(GeneralConfigKey.EnableMessagingService))
			{
				ListOfAntelopeComponentsToReconnect.Add(ReconnectMessagingServiceSignal);
				MessagingServiceReconnectedSignal.AddListener(OnMessagingServiceReconnected);
			}
			if (IxlaRiaConfig.GetBool(GeneralConfigKey.EnablePresenceService))
			{
				ListOfAntelopeComponentsToReconnect.Add(ReconnectPresenceServiceSignal);
				PresenceServiceReconnectedSignal.AddListener(OnPresenceServiceReconnected);
			}
			// The notification reconnect is gated by the friends-service key.
			if (IxlaRiaConfig.GetBool(GeneralConfigKey.EnableFriendsService))
			{
				ListOfAntelopeComponentsToReconnect.Add(ReconnectNotificationServiceSignal);
				NotificationServiceReconnectedSignal.AddListener(OnNotificationServiceReconnected);
			}
			if (IxlaRiaConfig.GetBool(GeneralConfigKey.EnableInboxService))
			{
				ListOfAntelopeComponentsToReconnect.Add(InboxNotificationServiceConnectSignal);
				InboxNotificationsConnectedSignal.AddListener(OnInboxNotificationServiceReconnected);
			}
			// The done signal is added unconditionally. With every service disabled, the first
			// dispatch is the done signal and the command releases immediately.
			ListOfAntelopeComponentsToReconnect.Add(ReconnectRTMComponentsDoneSignal);

			InitiateNextService();
		}

		void OnMessagingServiceReconnected()
		{
			// The handler removes itself first, so a later reconnection of the same service does
			// not advance this queue again.
			MessagingServiceReconnectedSignal.RemoveListener(OnMessagingServiceReconnected);
			InitiateNextService();
		}

		void OnPresenceServiceReconnected()
		{
			PresenceServiceReconnectedSignal.RemoveListener(OnPresenceServiceReconnected);
			InitiateNextService();
		}

		void OnNotificationServiceReconnected()
		{
			NotificationServiceReconnectedSignal.RemoveListener(OnNotificationServiceReconnected);
			InitiateNextService();
		}


		void OnInboxNotificationServiceReconnected()
		{
			InboxNotificationsConnectedSignal.RemoveListener(OnInboxNotificationServiceReconnected);
			InitiateNextService();
		}

		void InitiateNextService()
		{
			// Resetting here gives each service its own retry sequence that starts from the
			// initial delay.
			ReconnectController.ResetRetryDelayAndAttempts();
			if (ListOfAntelopeComponentsToReconnect.Count > 0)
			{
				// Each signal is dispatched before it is removed. Example: with messaging and
				// presence enabled the queue is [messaging, presence, done]. Dispatching messaging
				// leaves 2 entries, presence later leaves 1, and done leaves 0, which triggers
				// Release.
				ListOfAntelopeComponentsToReconnect[0].Dispatch();
				ListOfAntelopeComponentsToReconnect.RemoveAt(0);
				if (ListOfAntelopeComponentsToReconnect.Count == 0)
				{
					Release();
				}
			}
		}
	}

	/// <summary>
	/// Part 2A
	/// </summary>
	public class ReconnectMessagingServiceSignal : Signal { }
	/// <summary>
	/// Asks the messaging service to reconnect. The queue advances only when
	/// MessagingServiceReconnectedSignal is dispatched.
	/// </summary>
	public class ReconnectMessagingServiceCommand : Command
	{
		[Inject]
		public NimbleMessagingService MessagingService { get; set; }

		public override void Execute()
		{
			MessagingService.Reconnect();
		}
	}

	/// <summary>
	/// Part 3
	/// </summary>
	public class ReconnectNotificationServiceSignal : Signal { }
	/// <summary>
	/// Reconnects the friend-notification service. Success dispatches the reconnected signal that
	/// advances the queue. Any other status schedules a delayed retry, which dispatches this
	/// command's signal again.
	/// </summary>
	public class ReconnectNotificationServiceCommand : Command
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

		[Inject]
		public NotificationServiceReconnectedSignal NotificationServiceReconnected { get; set; }


		[Inject]
		public ReconnectRTMComponentsController ReconnectComponentsController { get; set; }

		public override void Execute()
		{
			IxlaRiaWrapper.ReconnectToFriendNotificationsService(ReconnectCallback);
		}

		private void ReconnectCallback(NimbleCommands.NimbleCommandStatus status)
		{
			if (status == NimbleCommands.NimbleCommandStatus.Success)
			{
				NotificationServiceReconnected.Dispatch();
			}
			else
			{
				ReconnectComponentsController.RetryReconnectNotificationsService();
			}
		}
	}

	/// <summary>
	/// Part 0
	/// </summary>
	public class ReconnectOnSocketConnectionLostSignal : Signal { }
	/// <summary>
	/// Forwards socket loss to the controller only when the social system is enabled. Otherwise no
	/// reconnect pass starts.
	/// </summary>
	public class ReconnectOnSocketConnectionLostCommand : Command
	{
		[Inject]
		public ReconnectRTMComponentsController ReconnectComponentsController { get; set; }

		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }

		public override void Execute()
		{
			if(IxlaRiaConfig.SocialSystemEnabled)
			{
				ReconnectComponentsController.OnSocketConnectionLost();
			}
		}
	}

	/// <summary>
	/// Part 2B
	/// </summary>
	public class ReconnectPresenceServiceSignal : Signal { }
	/// <summary>
	/// Reconnects the presence service. Success advances the queue, and any other status schedules
	/// a delayed rerun of this command.
	/// </summary>
	public class ReconnectPresenceServiceCommand : Command
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

		[Inject]
		public PresenceServiceReconnectedSignal PresenceServiceReconnected { get; set; }

		[Inject]
		public ReconnectRTMComponentsController ReconnectComponentsController { get; set; }

		public override void Execute()
		{
			IxlaRiaWrapper.ReconnectToPresenceService(ReconnectCallback);
		}

		private void ReconnectCallback(NimbleCommands.NimbleCommandStatus status)
		{
			if (status == NimbleCommands.NimbleCommandStatus.Success)
			{
				PresenceServiceReconnected.Dispatch();
			}
			else
			{
				ReconnectComponentsController.RetryReconnectPresenceService();
			}
		}
	}

	/// <summary>
	/// Part 4
	/// </summary>
	public class ReconnectRTMComponentsDoneSignal : Signal { }
	/// <summary>
	/// Final queue step. It clears the controller's reconnecting flag so a later socket loss can
	/// start a new pass, rebroadcasts presence, and resubscribes with a callback that ignores its
	/// result.
	/// </summary>
	public class ReconnectRTMComponentsDoneCommand : Command
	{
		[Inject]
		public ReconnectRTMComponentsController ReconnectController { get; set; }


		[Inject]
		public PresenceBroadcastLastSignal PresenceBroadcastLastSignal { get; set; }

		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

		public override void Execute()
		{
			ReconnectController.OnConnectionsRestored();

			PresenceBroadcastLastSignal.Dispatch();

			IxlaRiaWrapper.ResubscribeToFriendsPresence((args) => { });
		}
	}

	/// <summary>
	/// Part 2C
	/// </summary>
	public class RetryMessagingServiceReconnectSignal : Signal { }
	/// <summary>
	/// Schedules a delayed messaging reconnect using the controller's shared retry delay.
	/// </summary>
	public class RetryReconnectMessagingServiceCommand : Command
	{
		[Inject]
		public ReconnectRTMComponentsController ReconnectController { get; set; }

		public override void Execute()
		{
			ReconnectController.RetryReconnectToMessagingService();
		}
	}

	/// <summary>
	/// Singleton that holds the reconnect-in-progress flag and the retry delay shared by the
	/// messaging, presence and notification retries.
	/// </summary>
	public class ReconnectRTMComponentsController
	{
		/// <summary>
		/// Makes repeated socket losses during a pass start only one pass. OnConnectionsRestored
		/// clears it.
		/// </summary>
		bool IsReconnecting = false;
		int RetryAttemptCount = 0;

		/// <summary>
		/// WaitTime is multiplied before each use, so the first retry after a reset waits 0.75
		/// seconds, not 0.5.
		/// </summary>
		float WaitTime = 0.5f;
		float InitialWaitTime = 0.5f;
		float RetryWaitTimeIncrement = 1.5f;
		int MaxRetryAttempts = 10;

		[Inject]
		public ReconnectMessagingServiceSignal ReconnectMessagingServiceSignal { private get; set; }

		[Inject]
		public ReconnectNotificationServiceSignal ReconnectNotificationServiceSignal { private get; set; }

		[Inject]
		public ReconnectPresenceServiceSignal ReconnectPresenceServiceSignal { private get; set; }

		[Inject]
		public InitiateReconnectServicesSignal InitiateReconnectSignal { private get; set; }


		[Inject]
		public IRoutineRunner RoutineRunner { get; set; }

		public void OnSocketConnectionLost()
		{
			if(!IsReconnecting)
			{
				IsReconnecting = true;
				InitiateReconnectSignal.Dispatch();
			}
		}

		public void OnConnectionsRestored()
		{
			IsReconnecting = false;
		}

		//Reconnect to Notification Service
		public void RetryReconnectNotificationsService()
		{
			CalculateRetryWaitTime();
			// The coroutine receives WaitTime's current value, so later changes do not alter this
			// retry's delay.
			RoutineRunner.StartCoroutine(RetryConnectToNotificationsServiceAfterDelay(WaitTime));
		}

		private System.Collections.IEnumerator RetryConnectToNotificationsServiceAfterDelay(float delay)
		{
			// Waits, then redispatches the reconnect signal, which the binder maps back to
			// ReconnectNotificationServiceCommand.
			yield return new WaitForSeconds(delay);
			ReconnectNotificationServiceSignal.Dispatch();
		}

		//Reconnect to Presence Service
		public void RetryReconnectPresenceService()
		{
			CalculateRetryWaitTime();
			RoutineRunner.StartCoroutine(RetryConnectToPresenceServiceAfterDelay(WaitTime));
		}

		private System.Collections.IEnumerator RetryConnectToPresenceServiceAfterDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			ReconnectPresenceServiceSignal.Dispatch();
		}

		//Reconnect to Messaging Service
		public void RetryReconnectToMessagingService()
		{
			CalculateRetryWaitTime();
			RoutineRunner.StartCoroutine(RetryConnectToMessagingServiceAfterDelay(WaitTime));
		}

		private System.Collections.IEnumerator RetryConnectToMessagingServiceAfterDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			ReconnectMessagingServiceSignal.Dispatch();
		}

		/// <summary>
		/// This runs at every queue step, so attempts and delay never carry over from one service
		/// to the next.
		/// </summary>
		public void ResetRetryDelayAndAttempts()
		{
			WaitTime = InitialWaitTime;
			RetryAttemptCount = 0;
		}

		/// <summary>
		/// Retries 1 to 10 wait 0.75, 1.125 and so on, up to about 28.8 seconds. The 11th exceeds
		/// the limit and resets to 0.5 before multiplying, so it waits 0.75 again and retries never
		/// stop.
		/// </summary>
		void CalculateRetryWaitTime()
		{
			RetryAttemptCount++;
			if(RetryAttemptCount > MaxRetryAttempts)
			{
				//after too many failed attempts, start over from the initial wait time
				ResetRetryDelayAndAttempts();
			}
			WaitTime *= RetryWaitTimeIncrement;
		}
	}

	public class NotificationServiceReconnectedSignal : Signal { }
	public class PresenceServiceReconnectedSignal : Signal { }
	public class MessagingServiceReconnectedSignal : Signal { }

	/// <summary>
	/// Registers the controller and the three reconnected signals as singletons, so the commands
	/// and the controller share one instance of each. It also maps seven signals to their commands.
	/// </summary>
	public class ReconnectBinder : BinderHelper
	{
		public override void BindInjections()
		{
			BindTypeToSingleton<ReconnectRTMComponentsController>();
			BindTypeToSingleton<MessagingServiceReconnectedSignal>();
			BindTypeToSingleton<PresenceServiceReconnectedSignal>();
			BindTypeToSingleton<NotificationServiceReconnectedSignal>();
		}
		public override void BindMediators()
		{
		}
		public override void BindCommands()
		{
			BindSignalToCommand<ReconnectOnSocketConnectionLostSignal, ReconnectOnSocketConnectionLostCommand>();
			BindSignalToCommand<InitiateReconnectServicesSignal, InitiateReconnectServicesCommand>();
			BindSignalToCommand<ReconnectMessagingServiceSignal, ReconnectMessagingServiceCommand>();
			BindSignalToCommand<RetryMessagingServiceReconnectSignal, RetryReconnectMessagingServiceCommand>();
			BindSignalToCommand<ReconnectPresenceServiceSignal, ReconnectPresenceServiceCommand>();
			BindSignalToCommand<ReconnectNotificationServiceSignal, ReconnectNotificationServiceCommand>();
			BindSignalToCommand<ReconnectRTMComponentsDoneSignal, ReconnectRTMComponentsDoneCommand>();
		}
	}
}
