/*
 * Screen view that exposes the inherited close button as a signal, bound in Awake and cleared in
 * OnDestroy.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine.Events;

namespace IxlaRia
{
	public class SecondaryAuthenticatorDataFetchUnsuccessfulView : ScreenView
	{
		public Signal CloseButtonClickedSignal;
		protected override void Awake()
		{
			base.Awake();
			this.CloseButtonClickedSignal = new Signal();
			ViewUtils.BindSignalToButton(this.CloseButton, this.CloseButtonClickedSignal);
		}
		protected override void OnDestroy()
		{
			// Clears every click listener on the button, not only the one bound in Awake.
			this.CloseButton.onClick.RemoveAllListeners();
			base.OnDestroy();
		}
	}
}
