/*
 * Chooses between the splash and the prologue on registration. When the user's MostRecentAction
 * tag is positive, it plays the splash sound, listens for button presses, shows the play button
 * and announces that the splash is ready. Otherwise it dispatches the prologue signal. A press
 * moves on to the post-splash screen at most once per mediator.
 */
namespace BravoNor.SplashScreen
{
	using BravoNor.Application;
	using BravoNor.Common;
	using BravoNor.Engine.Data;
	using BravoNor.Game;
	using BravoNor.Identity;
	using strange.extensions.mediation.impl;
	
	public class SplashScreenIsReadySignal : global::strange.extensions.signal.impl.Signal { }

	public class SplashScreenViewMediator : Mediator 
	{
		[Inject]
		public SplashScreenView View { private get; set; }

		[Inject]
		public ShowPrologueNarrativeSignal ShowPrologueNarrativeSignal { private get; set; }

		[Inject]
		public SplashScreenIsReadySignal SplashScreenIsReadySignal { private get; set; }

		[Inject]
		public ShowWhateverIsAfterTheSplashScreenSignal ShowWhateverIsAfterTheSplashScreenSignal { private get; set; }

		[Inject]
		public UserService UserService { private get; set; }

		[Inject]
		public GenericSoundSignal SoundSignal { private get; set; }

		bool HasShowWhateverIsAfterTheSplashScreenSignalBeenDispatched;

		public override void OnRegister()
		{
			if (UserHasSeenPrologueNarrative())
			{
				var soundData = new GenericSoundData("Play_SplashScreen");
				SoundSignal.Dispatch(soundData);

				View.ButtonPressedSignal.AddListener(HandleButtonPressed);
				View.ShowPlayButton();

				this.SplashScreenIsReadySignal.Dispatch();
			}
			else
			{
				this.ShowPrologueNarrativeSignal.Dispatch();
			}
		}

		bool UserHasSeenPrologueNarrative()
		{
			// ShowPrologueNarrativeCommand sets this tag to 1, so a value of 0 sends the user to
			// the prologue.
			return UserService.GetTagValue(UserTag.MostRecentAction) > 0;
		}

		void HandleButtonPressed()
		{
			// Further presses after the first return here, so the post-splash signal is not
			// dispatched twice.
			if (HasShowWhateverIsAfterTheSplashScreenSignalBeenDispatched)
			{
				return;
			}
			HasShowWhateverIsAfterTheSplashScreenSignalBeenDispatched = true;
			ShowWhateverIsAfterTheSplashScreenSignal.Dispatch();
		}
    }
}
