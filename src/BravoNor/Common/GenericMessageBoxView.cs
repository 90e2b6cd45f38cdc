/*
 * Message box view. Its mediator reads GenericMessageBoxParameters during registration, so the
 * parameters must be set before that point.
 */
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.Common
{
	public class GenericMessageBoxView : View
	{
		public TextMeshProUGUI MessageText;
		public GameObject Button;
		public TextMeshProUGUI ButtonText;
		public AutomationFindable AutomationFindable;
		public GameObject Background;

		public Signal OnButtonTappedSignal = new Signal();

		public GenericMessageBoxParameters GenericMessageBoxParameters { get; set; }

		public void OnButtonTapped()
		{
			OnButtonTappedSignal.Dispatch();
		}
	}
}
