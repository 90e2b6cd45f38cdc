/*
 * Drives dismissal and sound for a quest popup view. When the view asks to wait for input, the
 * mediator runs the view's presentation controller and, once the controller reports done, starts a
 * real-time timer. Update dismisses the view after the view's auto-dismiss time passes, and an
 * input dismisses it earlier when the view allows it. Listeners added in OnRegister are removed in
 * OnRemove.
 */
using BravoNor.Game;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Quests
{
public class QuestPopupViewMediator : Mediator
{
	[Inject]
	public QuestPopupView View { private get; set; }

	[Inject]
	public GenericSoundSignal GenericSoundSignal { private get; set; }
	
	bool StartedWaitToAutoDismiss;
	float AutoDismissTimerStartTime;
	
	public override void OnRegister()
	{
		View.WaitForInputSignal.AddListener(OnWaitForInput);
		View.InputSignal.AddListener(OnInput);
		View.ProgressAnimationStartedSignal.AddListener(PlayProgressSound);
	}

	public override void OnRemove()
	{
		View.WaitForInputSignal.RemoveListener(OnWaitForInput);
		View.InputSignal.RemoveListener(OnInput);
		View.ProgressAnimationStartedSignal.RemoveListener(PlayProgressSound);
	}

	void OnWaitForInput()
	{
		View.RunPresentationController(StartWaitThenAutoDismiss);
	}

	void OnInput()
	{
		// Input before the timer has started is ignored, so taps during the presentation do not
		// dismiss.
		if (View.AllowEarlyDismissal() && StartedWaitToAutoDismiss)
		{
			Dismiss();
		}
	}

	void StartWaitThenAutoDismiss()
	{
		StartedWaitToAutoDismiss = true;
		// realtimeSinceStartup is unaffected by Time.timeScale, so a paused or slowed game still
		// auto-dismisses on time.
		AutoDismissTimerStartTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (StartedWaitToAutoDismiss)
		{
			var timeDelta = Time.realtimeSinceStartup - AutoDismissTimerStartTime;
			if (timeDelta > View.GetAutoDismissTime())
			{
				Dismiss();
			}
		}
	}

	void Dismiss()
	{
		// The flag is cleared before Continue so that Update and OnInput do not dismiss the same
		// popup again.
		StartedWaitToAutoDismiss = false;
		View.Continue();
	}

	void PlayProgressSound()
	{
		GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.ProgressBarStartSound));
	}
}
}
