/*
 * Commits the pending craft transaction through the broker while a screen-blocking spinner is
 * shown. The result then goes to the caller's success callback, or to an error dialog whose
 * dismissal calls the failure callback. In dev and test environments the result is held for two
 * seconds before it is processed. A caller can stop the callbacks with IgnoreRequestResponse, but
 * the spinner is still hidden when the response arrives.
 */
using System;
using System.Collections;
using UnityEngine;
using BravoNor.NetworkRequest;
using BravoNor.Common;
using BravoNor.Crafting;
using BravoNor.Application;
using BravoNor.Engine.Utilities;

namespace BravoNor.CardInspection
{
    public class CraftingRequestSender
    {
        /// <summary>
        /// Set by IgnoreRequestResponse and reset by each new send. It is checked both when the
        /// response is processed and when the error dialog closes.
        /// </summary>
        private bool IsCancelled = false;
        private Action OnSuccess;
        private Action OnFailure;

        [Inject]
        public ShowScreenBlockingNetworkRequestSpinnerSignal ShowNetworkRequestSpinnerSignal { private get; set; }

        [Inject]
        public HideScreenBlockingNetworkRequestSpinnerSignal HideNetworkRequestSpinnerSignal { private get; set; }

        [Inject]
        public ShowGenericErrorMessageBoxSignal ShowGenericErrorMessageBoxSignal { private get; set; }

        [Inject]
        public CraftBroker CraftBroker { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public DefineReader Defines { private get; set; }

        public bool IsSending { get; private set; }

        public void SendCraftRequest(Action onSuccess, Action onFailure)
        {
            OnSuccess = onSuccess;
            OnFailure = onFailure;

            // IsSending stays true until the response is processed, including any two-second
            // delay.
            IsSending = true;
            IsCancelled = false;
            ShowNetworkRequestSpinnerSignal.Dispatch();
            CraftBroker.CommitCurrentTransaction(HandleCommitResponse);
        }

        public void IgnoreRequestResponse()
        {
            IsCancelled = true;
        }

        private void HandleCommitResponse(bool success)
        {
            bool shouldFakeLongLatency = Defines.IsEnvironmentDev() || Defines.IsEnvironmentTest();

            if(shouldFakeLongLatency)
            {
              RoutineRunner.StartCoroutine(WaitThenProcessCommitReponse(success));
              return;
            }

            ProcessCommitResponse(success);
        }

        private IEnumerator WaitThenProcessCommitReponse(bool success)
        {
          yield return new WaitForSeconds(2f);

          ProcessCommitResponse(success);
        }

        private void ProcessCommitResponse(bool success)
        {
            // The spinner and IsSending are cleared before the cancel check, so a cancelled
            // request does not leave the screen blocked.
            HideNetworkRequestSpinnerSignal.Dispatch();
            IsSending = false;

            if (IsCancelled) {
                return;
            }

            if (success) {
                OnSuccess();
            }
            else {
                ShowErrorDialog();
            }
        }

        private void ShowErrorDialog()
        {
            ShowGenericErrorMessageBoxSignal.Dispatch(new GenericErrorMessageBoxParameters {
                AutomationId = "CraftFailure",
                MessageText = "CRAFTING_NETWORK_ERROR",
                OnDialogDismissed = HandleErrorDialogDismissed
            });
        }

        private void HandleErrorDialogDismissed()
        {
            // A cancel made after the dialog opened still suppresses OnFailure.
            if (!IsCancelled) {
                OnFailure();
            }
        }
    }
}
