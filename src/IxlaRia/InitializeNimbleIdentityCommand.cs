/*
 * Retained command that starts Nimble identity initialization and ends by dispatching one of two
 * outcome signals: invoked when the Nexus persona has a non-empty persona ID, or
 * failed-without-identity otherwise. The command listens to both signals itself, and either one
 * unregisters everything and releases it. After a successful initialize call it checks the persona
 * at once if Nexus is ready or the network status is not OK. If Nexus is not ready while the
 * network is OK, it waits for a configured timeout or a network change to dead, whichever comes
 * first. A failed initialize call also checks the persona immediately.
 */
using strange.extensions.command.impl;
using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
using System;
using System.Collections;
using System.Collections.Generic;
using NimbleCommands;
using UnityEngine;

namespace IxlaRia
{
    public class InitializeNimbleIdentityCommand : Command
    {
        /// <summary>
        /// Set only on the delayed path. RemoveListenersAndRelease unregisters it when it is
        /// present.
        /// </summary>
        private NimbleBridge_NotificationListener networkStatusChangeListener;
        /// <summary>
        /// Kept so that a network change to dead can stop the pending timeout.
        /// </summary>
        private IEnumerator networkStatusCheckCoroutine;

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper
        { get; set; }

        [Inject]
        public OnNimbleInitializeInvokedSignal OnNimbleInitializeInvokedSignal
        { get; set; }

        [Inject]
        public OnNimbleInitializeFailedWithoutIdentitySignal OnNimbleInitializeFailedWithoutIdentitySignal
        { get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner
        { get; set; }
        
        [Inject]
        public IIxlaRiaConfig IxlaRiaConfig { private get; set; }

        public override void Execute()
        {
            // Keeps the command alive across the asynchronous callbacks. The matching Release is
            // in RemoveListenersAndRelease.
            Retain();
            // Both outcome listeners are attached before the initialize call, so even an immediate
            // dispatch still releases the command.
            OnNimbleInitializeInvokedSignal.AddListener(OnNimbleIdentityInvoked);
            OnNimbleInitializeFailedWithoutIdentitySignal.AddListener(OnNimbleInitializeFailedWithoutIdentityCallback);
            IxlaRiaWrapper.InitializeNimbleIdentity(InitializedNimbleIdentityCallback);
        }

        /// <summary>
        /// Virtual so the editor variant can replace this whole decision with an unconditional
        /// invoked signal.
        /// </summary>
        public virtual void InitializedNimbleIdentityCallback(NimbleCommandStatus commandStatus)
        {
            if (commandStatus == NimbleCommandStatus.Success)
            { 
            if (IxlaRiaWrapper.Instance.NimbleNexus.IsReady ||
                IxlaRiaWrapper.Instance.NimbleNetworkWrapper.GetNetworkStatus() !=
                NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_OK)
            {
                // Nexus is ready or Network is not initialized, no delay required before checking identity right away
                CheckIfIdentityAlreadyExistsAndDispatchSuccessOrFailure();
            }
            else
            {
                // Nexus is not ready, but network is initialized. Delay required in checking the identity even though we got success from the initialize call above.
                // This issue occurs on devices which has no game center accounts on the device. Device is initialized and network is setup but initialize is successful.
                // We cannot wait for the network status change as the calls to the respective onNimbleIdentityInvoked or onFailureCallback might hang if we do it that way.
                networkStatusChangeListener = new NimbleBridge_NotificationListener(OnNetworkStatusChange);
                NimbleBridge_NotificationCenter.RegisterListener("nimble.notification.networkStatusChange", networkStatusChangeListener);
                
				// Check after delay
                networkStatusCheckCoroutine = WaitForDelayBeforeAssumingThatNimbleIsDeadAndCheckIdentity(IxlaRiaConfig.GetFloat(GeneralConfigKey.IdentityInitializeNetworkTimeoutSeconds));
				// The timeout is read from config in seconds. When it expires, the listener is
				// dropped and the persona is checked whatever the network state is.
				RoutineRunner.StartCoroutine(networkStatusCheckCoroutine);
            }
        }
            else
            {
                CheckIfIdentityAlreadyExistsAndDispatchSuccessOrFailure();
            }
        }

        private void OnNetworkStatusChange(String name, Dictionary<string, object> userData, NimbleBridge_NotificationListener listener)
        {
            // Only a change to dead ends the wait early. Other status changes are ignored, and the
            // timeout still applies.
            if (IxlaRiaWrapper.Instance.NimbleNetworkWrapper.GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_DEAD)
            {
                // Stopping the timeout keeps the coroutine from running a second persona check
                // after this one.
                RoutineRunner.StopCoroutine(networkStatusCheckCoroutine);
                CheckIfIdentityAlreadyExistsAndDispatchSuccessOrFailure();
            }
        }

        private IEnumerator WaitForDelayBeforeAssumingThatNimbleIsDeadAndCheckIdentity(float delay)
        {
            yield return new WaitForSeconds(delay);
            NimbleBridge_NotificationCenter.UnregisterListener(networkStatusChangeListener);
            CheckIfIdentityAlreadyExistsAndDispatchSuccessOrFailure();
        }

        private void CheckIfIdentityAlreadyExistsAndDispatchSuccessOrFailure()
        {
            // The outcome depends only on whether a persona ID exists, not on the initialize
            // status. On success the invoked signal's listeners run before the service status flag
            // is set. On failure the flag is set before dispatch.
            if (!String.IsNullOrEmpty(IxlaRiaWrapper.Instance.NimbleNexus.GetPersona().personaId))
            {
                OnNimbleInitializeInvokedSignal.Dispatch();
                IxlaRiaWrapper.Instance.ServiceStatus.NimbleInitializeInvoked = true;
            }
            else
            {
                IxlaRiaWrapper.Instance.ServiceStatus.NimbleInitializeFailedWithoutIdentityInvoked = true;
                OnNimbleInitializeFailedWithoutIdentitySignal.Dispatch();
            }
        }

        private void OnNimbleIdentityInvoked()
        {
            RemoveListenersAndRelease();
        }

        private void OnNimbleInitializeFailedWithoutIdentityCallback()
        {
            RemoveListenersAndRelease();
        }

        private void RemoveListenersAndRelease()
        {
            if (networkStatusChangeListener != null)
            { 
                NimbleBridge_NotificationCenter.UnregisterListener(networkStatusChangeListener);
            }

            networkStatusCheckCoroutine = null;
            OnNimbleInitializeInvokedSignal.RemoveListener(OnNimbleIdentityInvoked);
            OnNimbleInitializeFailedWithoutIdentitySignal.RemoveListener(OnNimbleInitializeFailedWithoutIdentityCallback);
            // Ends the Retain taken in Execute.
            Release();
        }
    }
}
