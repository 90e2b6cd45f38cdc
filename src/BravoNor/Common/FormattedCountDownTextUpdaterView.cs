/*
 * Holds the countdown settings for its mediator. SetEndOfCountdown notifies the mediator through a
 * signal so it can restart the countdown.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;

namespace BravoNor.Common
{
	public class FormattedCountDownTextUpdaterView : View
	{
		public SettableText SettableText;
		public string FormatPatternKey;
		public DateTime? EndOfCountDown;
		public readonly Signal CountDownCompleteSignal = new Signal();
		public readonly Signal EndOfCountDownChangedSignal = new Signal();

		/// <summary>
		/// Null stops any further updates: the mediator cancels the running countdown and creates
		/// no new one.
		/// </summary>
		public void SetEndOfCountdown(DateTime? newEndOfCountdown)
		{
			EndOfCountDown = newEndOfCountdown;
			EndOfCountDownChangedSignal.Dispatch();
		}
	}
}
