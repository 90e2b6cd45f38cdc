using System.Collections;
using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
using strange.extensions.mediation.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace IxlaRia
{
	/// <summary>
	/// 	This controller will control the flow for bootstrap command. First command it will receive is a `BootstrapInitiateCommand`,
	/// which marks the connection as in progress. It will then wait until the user identity, friends, invitations and messaging
	/// services are setup. It will also handle retry attempts for these flows.
	/// Once the bootstrap is done, a `BootstrapDoneSignal` is emitted on which view components will handle and 
	/// initialize the client UI flow. 
	/// </summary>
	public class BootstrapController
	{
		/// <summary>
		///	The number of attempts made while retrying for failed Nimble Sdk services such as messaging.
		/// </summary>
		private int retryAttemptCount;

		/// <summary>
		///	The time delay between each retry attempt.
		/// </summary>
		private float waitTime = 0.5f;

		/// <summary>
		///	The minimum elapsed time between each retry attempt.
		/// </summary>
		private float initialWaitTime = 0.5f;

		/// <summary>
		///	The time increment for each retry attempt.
		/// </summary>
		private float retryWaitTimeIncrement = 1.5f;

		/// <summary>
		///	The maximum number of retry attempts.
		/// </summary>
		private int maxRetryAttempts = 10;

		/// <summary>
		/// This is set by InitiateBootstrapFlow and cleared by OnBootstrapFlowComplete in both done
		/// commands. It stays true for the whole flow.
		/// </summary>
		private bool isConnecting = false;

		/// <summary>
		///	Gets or sets the start identity flow signal.
		/// </summary>
		/// <value>
		///	The start identity flow signal.
		/// </value>
		[Inject] public StartIdentityFlowSignal StartIdentityFlowSignal { get; set; }

		/// <summary>
		///	Gets or sets the retry setup messaging service signal.
		/// </summary>
		/// <value>
		///	The retry setup messaging service signal.
		/// </value>
		[Inject] public RetrySetupMessagingServiceSignal RetrySetupMessagingServiceSignal { get; set; }

		/// <summary>
		/// Gets or sets the retry signal for setting up the Presence Service.
		/// </summary>
		/// <value>
		/// The retry signal to setup Presence service.
		/// </value>
		[Inject] public RetrySetupPresenceServiceSignal RetrySetupPresenceServiceSignal { get; set; }

		/// <summary>
		/// Gets or sets the retry signal for setting up the Friend Notification Service.
		/// </summary>
		/// <value>
		/// The retry signal to setup Friend Notification service.
		/// </value>
		[Inject] public RetrySetupFriendNotificationsSignal RetrySetupFriendNotificationsSignal { get; set; }

		/// <summary>
		/// Gets or sets the retry signal for setting up the Inbox Notification Service.
		/// </summary>
		/// <value>
		/// The retry signal to setup Inbox Notification service.
		/// </value>
		[Inject] public RetrySetupInboxNotificationsSignal RetrySetupInboxNotificationsSignal { get; set; }

		/// <summary>
		///	Gets or sets the routine runner.
		/// </summary>
		/// <value>
		///	The routine runner.
		/// </value>
		[Inject] public IRoutineRunner RoutineRunner { get; set; }

		/// <summary>
		///	Gets a value indicating whether is connection in progress.
		/// </summary>
		/// <value>
		///	<c>true</c> if this instance is connection in progress; otherwise, <c>false</c>.
		/// </value>
		public bool IsConnectionInProgress { get { return isConnecting; } }

		/// <summary>
		///	Initiates the bootstrap flow.
		/// As this is being called multiple times: e.g. when the Main App Config finds it is out of date and it uses
		/// InitialDownloadCompleted signal over and over for some reason, having the flag makes sure that we call this
		/// method only once. Once the flow is initiated it makes sure that it completes the cycle then accept more
		/// calls.
		/// </summary>
		public void InitiateBootstrapFlow()
		{
			// Setting the flag is idempotent, so repeated initiations while connecting leave it
			// true.
			if (isConnecting == false)
				isConnecting = true;
		}
		
		/// <summary>
		///	Called when [bootstrap flow complete].
		/// </summary>
		public void OnBootstrapFlowComplete()
		{
			isConnecting = false;
		}

		/// <summary>
		///	Resets the retry delay and attempts.
		/// </summary>
		public void ResetRetryDelayAndAttempts()
		{
			//needs to start the coroutine on next frame or it will loop forever
			waitTime = initialWaitTime;

			// Clearing the count here means maxRetryAttempts is counted per component, not across
			// the whole flow.
			retryAttemptCount = 0;
			RoutineRunner.StartCoroutine (WaitForAFrameAndReturn ());
		}

		/// <summary>
		///	Waits for end of frame.
		/// </summary>
		/// <returns></returns>
		IEnumerator WaitForAFrameAndReturn()
		{
			yield return new WaitForEndOfFrame ();
		}

		/// <summary>
		///	Dispatches the signal after delay of delay seconds.
		/// </summary>
		/// <param name="delay">The delay in seconds.</param>
		/// <param name="signal">The signal.</param>
		/// <returns>IEnumerator</returns>
		IEnumerator DispatchSignalAfterDelay(float delay, Signal signal)
		{
			// WaitForSeconds uses scaled time, so a Time.timeScale of zero delays the retry
			// without limit.
			yield return new WaitForSeconds (delay);
			signal.Dispatch ();
		}

		/// <summary>
		///	Calculates the wait time before the next retry attempt.
		/// It also reset the timer and attempt count if we have reached the maximum retries.
		/// 
		/// This increments the time by a factor of 1.5x the last wait time and so we wait longer and longer.
		/// </summary>
		void CalculateRetryWaitTime()
		{
			// The delay grows by 1.5x per attempt: 0.5, 0.75, 1.125 and so on. After the 11th
			// attempt, the reset sets the wait to 0.5 and it is then multiplied to 0.75.
			retryAttemptCount++;

			//reset the wait and attempts
			if (retryAttemptCount > maxRetryAttempts) 
				ResetRetryDelayAndAttempts (); 

			waitTime = waitTime * retryWaitTimeIncrement;
		}

		/// <summary>
		///	Retry start identity flow after a delay.
		/// </summary>
		public void RetryInitializeNimbleIdentity()
		{
			// The delay is read from waitTime when the retry is scheduled, so later changes do not
			// affect a retry that is already pending.
			RoutineRunner.StartCoroutine (DispatchSignalAfterDelay (waitTime, StartIdentityFlowSignal));
			CalculateRetryWaitTime ();
		}

		/// <summary>
		///	Retry to setup messaging service after a delay.
		/// </summary>
		public void RetrySetupMessagingService()
		{
			RoutineRunner.StartCoroutine (DispatchSignalAfterDelay (waitTime, RetrySetupMessagingServiceSignal));
			CalculateRetryWaitTime ();
		}
		/// <summary>
		///	Triggers the retry for setup presence service.
		/// </summary>
		public void RetrySetupPresenceService()
		{
			RoutineRunner.StartCoroutine (DispatchSignalAfterDelay (waitTime, RetrySetupPresenceServiceSignal));
			CalculateRetryWaitTime ();
		}

		/// <summary>
		///	Triggers the retry for setup friend service.
		/// </summary>
		public void RetrySetupFriendsNotificationService()
		{
			RoutineRunner.StartCoroutine (DispatchSignalAfterDelay (waitTime, RetrySetupFriendNotificationsSignal));
			CalculateRetryWaitTime ();
		}

		/// <summary>
		///	Triggers the retry for setup inbox service.
		/// </summary>
		public void RetrySetupInboxNotificationService()
		{
			RoutineRunner.StartCoroutine (DispatchSignalAfterDelay (waitTime, RetrySetupInboxNotificationsSignal));
			CalculateRetryWaitTime ();
		}
	}
}
