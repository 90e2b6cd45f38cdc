/*
 * Keeps the profile view filled with the local player's rank data, but only when the view's
 * AutoPopulate flag is set. The data is applied once at registration and again each time
 * PvpDataChangedSignal fires. The listener is added whatever the flag says, and the flag is
 * checked again on every signal.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.PVP
{
	public class PvpProfileInstantiatingMediator : Mediator
	{
		[Inject]
		public PvpProfileInstantiatingView View { private get; set; }

		[Inject] 
		public PvpRankViewDataProvider RankDataProvider { private get; set; }

		[Inject] 
		public PvpDataChangedSignal PvpDataChangedSignal { private get; set; }

		public override void OnRegister()
		{
			base.OnRegister();

			PvpDataChangedSignal.AddListener(HandlePvpDataChanged);
			
			if (View.AutoPopulateWithLocalPlayersProfile)
			{
				View.SetProfileViewData(RankDataProvider.GetCurrentProfileData());
			}
		}

		public override void OnRemove()
		{
			base.OnRemove();

			PvpDataChangedSignal.RemoveListener(HandlePvpDataChanged);
		}

		private void HandlePvpDataChanged()
		{
			if (View.AutoPopulateWithLocalPlayersProfile)
			{
				View.SetProfileViewData(RankDataProvider.GetCurrentProfileData());
			}
		}
	}
}
