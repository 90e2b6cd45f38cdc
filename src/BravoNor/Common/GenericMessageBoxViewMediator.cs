/*
 * Configures a one-button message box from the view's parameters and forwards taps to the
 * parameters' callback.
 */
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ConfigureGenericMessageBoxSignal : Signal<GenericMessageBoxParameters>
	{

	}

	public class GenericMessageBoxViewMediator : Mediator
	{
		private readonly Signal OnButtonTappedSignal = new Signal();

		[Inject]
		public GenericMessageBoxView View { private get; set; }

		public override void OnRegister()
		{
			HandleConfigureSignal();
			View.OnButtonTappedSignal.AddListener(HandleButtonTapped);
		}

		public override void OnRemove()
		{
			View.OnButtonTappedSignal.RemoveListener(HandleButtonTapped);
		}

		/// <summary>
		/// Reads the parameters from the view, not from a signal. The message and button text are
		/// used as given, with no translation.
		/// </summary>
		private void HandleConfigureSignal()
		{
			GenericMessageBoxParameters parameters = View.GenericMessageBoxParameters;
			View.Background.SetActive(parameters.ShowBackground);
			View.ButtonText.text = parameters.ButtonText;
			View.Button.SetActive(parameters.ShowButton);
			View.MessageText.text = parameters.MessageText;
			// Without an id the automation id is plain "GenericMessageBox". Otherwise the id is
			// appended, for example "GenericMessageBox_Login".
			View.AutomationFindable.AutomationId = string.IsNullOrEmpty(parameters.AutomationId) ? "GenericMessageBox" : "GenericMessageBox_" + parameters.AutomationId;
			// The callback goes onto a private signal, so each tap invokes it. This mediator never
			// closes the box itself.
			OnButtonTappedSignal.AddListener(parameters.OnButtonTapped);
		}

		private void HandleButtonTapped()
		{
			OnButtonTappedSignal.Dispatch();
		}
	}
}
