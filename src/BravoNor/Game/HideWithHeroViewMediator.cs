/*
 * Drives a HideWithHeroView. On register it is hidden or shown to match the current node's
 * DelayHeroIntros setting, and after that HideWithHeroSignal toggles it until the mediator is
 * removed.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
	public class HideWithHeroViewMediator : Mediator
	{
		[Inject]
		public HideWithHeroSignal HideWithHeroSignal { private get; set; }

		[Inject]
		public HideWithHeroView View { private get; set; }

		[Inject]
		public CurrentNodeConfigGrabber CurrentNode { private get; set; }

		public override void OnRegister()
		{
			// When hero intros are delayed, the view starts out hidden.
			View.SetHidden(CurrentNode.GrabCurrentConfig().DelayHeroIntros);

			HideWithHeroSignal.AddListener(HideSignalListener);
		}

		public override void OnRemove()
		{
			HideWithHeroSignal.RemoveListener(HideSignalListener);
		}

		private void HideSignalListener(bool hide)
		{
			View.SetHidden(hide);
		}
	}
}
