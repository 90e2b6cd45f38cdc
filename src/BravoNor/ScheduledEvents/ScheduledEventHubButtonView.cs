/*
 * Event hub button view: OnButtonTapped re-dispatches taps through OnButtonTappedSignal to the
 * mediator. SetLabel sets a localization key, and only if a label is assigned.
 */
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.ScheduledEvents
{
	public class ScheduledEventHubButtonView : View
	{
		public GameObject TimerBanner;
		public TextMeshProUGUI TimerBannerText;
		public string TimerBannerFormatLocKey;
		public LocalizedTextSetter Label;
		
		public Signal OnButtonTappedSignal = new Signal();

		public void OnButtonTapped()
		{
			OnButtonTappedSignal.Dispatch();
		}

		public void SetLabel(string locKey)
		{
			if (Label != null)
			{
				Label.SetKey(locKey);
			}
		}
	}
}
