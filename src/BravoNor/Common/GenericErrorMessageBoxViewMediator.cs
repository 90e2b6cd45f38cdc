/*
 * Fills the error box from its parameters and runs its close sequence. A tap plays the view's
 * outro, and once the outro ends HideGenericErrorMessageSignal is dispatched with the same
 * parameters, so removing the box waits for its animation.
 */
using BravoNor.Utilities;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
	public class GenericErrorMessageBoxViewMediator : Mediator
	{
		public GenericErrorMessageBoxViewMediator()
		{
		}

		[Inject]
		public GenericErrorMessageBoxView View { private get; set; }

		[Inject]
		public HideGenericErrorMessageSignal HideSignal { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		public override void OnRegister()
		{
			View.OnButtonTappedSignal.AddListener(HandleButtonTapped);
			View.OnHiddenSignal.AddListener(HandleViewHidden);

			// The message is translated unless the parameters mark it as already localized.
			string messageText = View.Parameters.MessageAlreadyLocalized ? View.Parameters.MessageText : LocalizationMapper.TranslateString(View.Parameters.MessageText);
			View.LabelText.text = messageText;
			View.AutomationFindable.AutomationId = View.Parameters.GetAutomationId();
		}

		public override void OnRemove()
		{
			View.OnButtonTappedSignal.RemoveListener(HandleButtonTapped);
			View.OnHiddenSignal.RemoveListener(HandleViewHidden);
		}

		void HandleButtonTapped()
		{
			View.Hide();
		}

		private void HandleViewHidden()
		{
			// Dispatched only after the outro, so the hide command doesn't cut the animation
			// short.
			HideSignal.Dispatch(View.Parameters);
		}
	}
}
