/*
 * On register, the mediator listens for clicks on the headquarters view and shows the view as
 * unlocked immediately. A click first reports a UI transition from the landing screen, tagged with
 * the Plants faction name, and then dispatches the signal that opens the stinger event
 * headquarters.
 */
namespace BravoNor.StingerEvent {
	using BravoNor.CopernicusEvents;
	using BravoNor.Engine;
	using strange.extensions.mediation.impl;

	public class LandingScreenStingerEventHqViewMediator : Mediator {
		[Inject]
		public LandingScreenStingerEventHqView View { private get; set; }

		[Inject]
		public ShowStingerEventHeadQuartersSignal ShowEventHeadQuartersSignal { private get; set; }

		[Inject]
		public UIBehaviorTransitionStartSignal TransitionStartSignal { private get; set; }

		public override void OnRegister() {
			base.OnRegister();
			View.ButtonClickedSignal.AddListener(this.HandleButtonClicked);
			View.ShowAsUnlocked();
		}

		public override void OnRemove() {
			base.OnRemove();
			View.ButtonClickedSignal.RemoveListener(this.HandleButtonClicked);
		}

		void HandleButtonClicked() {
			TransitionStartSignal.Dispatch(UIBehaviorTransitionTrackerScreen.LandingScreen, FactionType.Plants.ToString());
			ShowEventHeadQuartersSignal.Dispatch();
		}
	}
}
