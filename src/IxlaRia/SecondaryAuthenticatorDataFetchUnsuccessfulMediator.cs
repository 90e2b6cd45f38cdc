/*
 * Closes its view when the close signal fires, and unhooks that handler on removal.
 */
using strange.extensions.mediation.impl;
using System;

namespace IxlaRia
{
	public class SecondaryAuthenticatorDataFetchUnsuccessfulMediator : Mediator
	{
		[Inject]
		public SecondaryAuthenticatorDataFetchUnsuccessfulView View
		{
			private get;
			set;
		}
		public override void OnRegister()
		{
			this.View.CloseButtonClickedSignal.AddListener(new Action(this.HandleCloseButtonClick));
		}
		public override void OnRemove()
		{
			// A new delegate over the same method still matches the one added, because delegate
			// equality compares target and method.
			this.View.CloseButtonClickedSignal.RemoveListener(new Action(this.HandleCloseButtonClick));
			base.OnRemove();
		}
		private void HandleCloseButtonClick()
		{
			this.View.Close();
		}
	}
}
