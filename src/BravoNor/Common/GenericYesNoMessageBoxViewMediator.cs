/*
 * Fills a yes/no box from the view's parameters, translating the button labels and, unless it is
 * already localized, the message. Each button press first pops the box by its MessageBoxName
 * through ScreenLoader, then invokes the matching callback from the parameters.
 */
using BravoNor.Utilities;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ConfigureGenericYesNoMessageBoxSignal : Signal<GenericYesNoMessageBoxParameters>
	{

	}

	public class GenericYesNoMessageBoxViewMediator : Mediator
	{
		private readonly Signal OnYesTappedSignal = new Signal();
		private readonly Signal OnNoTappedSignal = new Signal();

		[Inject]
		public GenericYesNoMessageBoxView View { private get; set; }
		[Inject]
		public ConfigureGenericYesNoMessageBoxSignal ConfigureGenericYesNoMessageBoxSignal { private get; set; }
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }
		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		public override void OnRegister()
		{
			base.OnRegister();
			HandleConfigureSignal(View.Parameters);
			View.OnYesPressedSignal.AddListener(OnYesPressed);
			View.OnNoPressedSignal.AddListener(OnNoPressed);
		}
		public override void OnRemove()
		{
			base.OnRemove();
			ConfigureGenericYesNoMessageBoxSignal.RemoveListener(HandleConfigureSignal);
			View.OnYesPressedSignal.RemoveListener(OnYesPressed);
			View.OnNoPressedSignal.RemoveListener(OnNoPressed);
		}

		void HandleConfigureSignal(GenericYesNoMessageBoxParameters parameters)
		{
			// Button labels are always treated as localization keys.
			View.YesButtonText.text = LocalizationMapper.TranslateString(parameters.YesButtonText);
			View.NoButtonText.text = LocalizationMapper.TranslateString(parameters.NoButtonText);
			View.MessageText.text = parameters.MessageTextIsAlreadyLocalized
			? parameters.MessageText
			: LocalizationMapper.TranslateString(parameters.MessageText);

			// Without an id the automation id is plain "GenericYesNoMessageBox". Otherwise the id
			// is appended.
			View.AutomationFindable.AutomationId = string.IsNullOrEmpty(parameters.AutomationId)
				? "GenericYesNoMessageBox"
				: "GenericYesNoMessageBox_" + parameters.AutomationId;

			// Callbacks go onto private signals that the button handlers dispatch.
			OnYesTappedSignal.AddListener(parameters.OnYesButtonTapped);
			OnNoTappedSignal.AddListener(parameters.OnNoButtonTapped);
		}

		void OnNoPressed()
		{
			// The box is popped before the callback runs, so a callback that opens another screen
			// opens it after this one is gone.
			PopScreen();
			OnNoTappedSignal.Dispatch();
		}

		void OnYesPressed()
		{
			PopScreen();
			OnYesTappedSignal.Dispatch();
		}

		/// <summary>
		/// Pops by name, so MessageBoxName must match the name the box was pushed under.
		/// </summary>
		private void PopScreen()
		{
			ScreenLoader.PopScreenByName(View.Parameters.MessageBoxName);
		}
	}
}
