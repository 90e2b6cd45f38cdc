/*
 * Screen view that exposes its try-again and close buttons as StrangeIoC signals. It also holds a
 * connecting button that its mediator shows and hides.
 */
using strange.extensions.signal.impl;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace IxlaRia
{
	public class FetchSocialDataView : ScreenView
	{
		[SerializeField]
		public Button TryAgainButton;
		[SerializeField]
		public Button ConnectingButton;
		public Signal CloseButtonClickedSignal;
		public Signal TryAgainButtonClickedSignal;
		protected override void Awake()
		{
			base.Awake();
			this.CloseButtonClickedSignal = new Signal();
			this.TryAgainButtonClickedSignal = new Signal();
			ViewUtils.BindSignalToButton(this.TryAgainButton, this.TryAgainButtonClickedSignal);
			ViewUtils.BindSignalToButton(this.CloseButton, this.CloseButtonClickedSignal);
		}
		protected override void OnDestroy()
		{
			// Removes every click listener on both buttons, not just the ones bound in Awake,
			// before the base teardown runs.
			this.TryAgainButton.onClick.RemoveAllListeners();
			this.CloseButton.onClick.RemoveAllListeners();
			base.OnDestroy();
		}
	}
}
