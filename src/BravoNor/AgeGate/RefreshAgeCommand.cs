/*
 * Timed command that makes sure the age gate has been dealt with before it completes. A compliant
 * player ends it at once. Otherwise it keeps itself alive and either shows the age gate screen and
 * waits for the blocking dialog to be dismissed, or finishes right away when a birth date is
 * already stored. Finishing re-evaluates compliance, reports the age to the funnel tracker, and
 * releases the command one frame later.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Utilities;
using BravoNor.Progression;
using UnityEngine;

namespace BravoNor.AgeGate
{
    public class RefreshAgeCommand : TimedCommand
    {
		[Inject]
		public AgeValidationService     AgeValidationService   { private get; set; }

		[Inject]
		public SettingsScreen.ShowScreenSignal ShowScreenSignal       { private get; set; }

		[Inject]
		public BlockingDialogDismissedSignal DialogDismissedSignal  { private get; set; }

	    [Inject]
	    public FunnelProgressTracker FunnelProgressTracker { private get; set; }

	    [Inject]
	    public IRoutineRunner IRoutineRunner { private get; set; }

		protected override void OnExecute()
		{
			if (AgeValidationService.IsAgeCompliant())
			{
				return;
			}

			Retain(); // Stay alive while we wait for the dialog to dismiss.
			// The listener is added before the screen is shown, so a dismissal arriving from that
			// screen reaches FinishCommand.
			DialogDismissedSignal.AddListener(FinishCommand);

			if(!AgeValidationService.HasEnteredAge())
			{
				ShowScreenSignal.Dispatch("Prefabs/Startup/AgeGateScreen");
                FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.AgeGatePop);
            }
            else
			{
				FinishCommand();
			}
		}

		private void FinishCommand()
		{
			AgeValidationService.RefreshCompliance();
			// Removing the listener stops later dismissals from running this command's finish
			// steps again.
			DialogDismissedSignal.RemoveListener(FinishCommand);

            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.AgeGateClose, AgeValidationService.GetAge());
            IRoutineRunner.StartCoroutine(WaitAFrameThenRelease());
        }

        private IEnumerator WaitAFrameThenRelease()
        {
            yield return new WaitForEndOfFrame();
            Release();
        }
	}
}
