/*
 * Links the fetch-failure screen's close and retry signals to handlers. Retry swaps the try-again
 * button for the connecting button. It dispatches a fetch of friends and invites only when the
 * stored type is FRIENDS. For any other type, the connecting button stays visible and nothing is
 * dispatched.
 */
using strange.extensions.mediation.impl;
using System;

namespace IxlaRia
{
	public class FetchSocialDataMediator : Mediator
	{
		[Inject]
		public FetchSocialDataView View
		{
			private get;
			set;
		}
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper
		{
			private get;
			set;
		}
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig
		{
			private get;
			set;
		}
		[Inject]
		public FetchAllFriendsAndInvitesSignal FetchAllFriendsAndInvitesSignal
		{
			private get;
			set;
		}
		public override void OnRegister()
		{
			this.View.CloseButtonClickedSignal.AddListener(new Action(this.HandleCloseButtonClick));
			this.View.TryAgainButtonClickedSignal.AddListener(new Action(this.HandleTryAgainButtonClick));
			this.View.TryAgainButton.gameObject.SetActive(true);
			this.View.ConnectingButton.gameObject.SetActive(false);
		}
		public override void OnRemove()
		{
			// Fresh delegates over the same methods still match the ones added in OnRegister,
			// because delegate equality compares target and method.
			this.View.CloseButtonClickedSignal.RemoveListener(new Action(this.HandleCloseButtonClick));
			this.View.TryAgainButtonClickedSignal.RemoveListener(new Action(this.HandleTryAgainButtonClick));
			base.OnRemove();
		}
		private void HandleCloseButtonClick()
		{
			this.View.Close();
		}
		private void HandleTryAgainButtonClick()
		{
			this.View.TryAgainButton.gameObject.SetActive(false);
			this.View.ConnectingButton.gameObject.SetActive(true);
			if (this.IxlaRiaConfig.TypeOfSocialDataToFetch == FetchSocialDataType.FRIENDS)
			{
				this.FetchAllFriendsAndInvitesSignal.Dispatch();
			}
		}
	}
}
