/*
 * Confirmation screen view. Awake creates one signal per button and binds each button to it, so
 * mediators subscribe to signals rather than to buttons, and OnDestroy clears the button
 * listeners. Setup writes the chosen identity's display name into the label, and CanForceClose
 * reports the screen as not force-closable.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
	public  class IdentityReconciliationConfirmationMenuView : ScreenView
	{
		public GameObject NameLabel;
		public Button ConfirmButton;
		public Signal OnConfirmButtonPressedSignal;
		public Button CancelButton;
		public Signal OnCancelButtonPressedSignal;

		protected override void Awake ()
		{
			base.Awake ();
			OnConfirmButtonPressedSignal = new Signal();
			ConfirmButton.BindSignalToButton(OnConfirmButtonPressedSignal);

			OnCancelButtonPressedSignal = new Signal();
			CancelButton.BindSignalToButton(OnCancelButtonPressedSignal);
		}

		protected override void OnDestroy()
		{
			ConfirmButton.onClick.RemoveAllListeners();
			CancelButton.onClick.RemoveAllListeners();
			base.OnDestroy();
		}

		public virtual void Setup(IdentityData data)
		{
			// NameLabel must carry a Text component for the name to be shown.
			NameLabel.GetComponent<Text>().text = data.DisplayName;
		}

		public override bool CanForceClose()
		{
			return false;
		}
	}
}
