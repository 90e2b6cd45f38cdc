/*
 * Connects the featured screen view to ScreenLoader. It subscribes to the collapse signal on
 * register, unsubscribes on remove, and pops the current screen when collapse fires.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Quests
{
	public class QuestFeaturedSkuScreenViewMediator : Mediator
	{
		[Inject]
		public QuestFeaturedSkuScreenView View
		{
			private get; set;
		}
		[Inject]
		public ScreenLoader ScreenLoader
		{
			private get; set;
		}

		public override void OnRegister()
		{
			base.OnRegister();
			View.OnCollapseButtonPressedSignal.AddListener(OnCollapse);

		}

		public override void OnRemove()
		{
			View.OnCollapseButtonPressedSignal.RemoveListener(OnCollapse);
			base.OnRemove();
		}

		private void OnCollapse()
		{
			ScreenLoader.PopScreen();
		}
	}
}
