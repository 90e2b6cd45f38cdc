/*
 * Yes/no message box view that stores its parameters and exposes a signal for each button.
 * Configure must run before the mediator registers, because the mediator reads Parameters then.
 */
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.Common
{
	public class GenericYesNoMessageBoxView : View
	{
		public TextMeshProUGUI MessageText;
		public TextMeshProUGUI YesButtonText;
		public TextMeshProUGUI NoButtonText;
		public AutomationFindable AutomationFindable;
		public GenericYesNoMessageBoxParameters Parameters;

		public Signal OnYesPressedSignal = new Signal();
		public Signal OnNoPressedSignal = new Signal();

		public void OnYesPressed()
		{
			OnYesPressedSignal.Dispatch();
		}

		public void OnNoPressed()
		{
			OnNoPressedSignal.Dispatch();
		}

		public void Configure(GenericYesNoMessageBoxParameters parameters)
		{
			Parameters = parameters;
		}
	}
}
