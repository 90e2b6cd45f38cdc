/*
 * Shows a localized, self-updating countdown in the view's text. On registration it translates the
 * four unit abbreviations and starts a one-second CountDown toward the view's end time. Each tick
 * rewrites the text until the remaining time reaches zero, and then the view's completion signal
 * fires instead. A change of end time cancels the current countdown and starts a fresh one, and
 * removal unsubscribes and cancels.
 */
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using System;

namespace BravoNor.Common
{
	public class FormattedCountDownTextUpdaterViewMediator : Mediator
	{
		public const string LOC_TIMESPAN_DAYS_ABBR = "TIMESPAN_DAYS_ABBR";
		public const string LOC_TIMESPAN_HOURS_ABBR = "TIMESPAN_HOURS_ABBR";
		public const string LOC_TIMESPAN_MINUTES_ABBR = "TIMESPAN_MINUTES_ABBR";
		public const string LOC_TIMESPAN_SECONDS_ABBR = "TIMESPAN_SECONDS_ABBR";
		/// <summary>
		/// Produces value followed by unit, with no space, as in "45s" when the seconds
		/// abbreviation is "s".
		/// </summary>
		public const string ONE_PART_TIMESPAN_FORMAT = "{0}{1}";
		/// <summary>
		/// Produces two value-unit pairs separated by a space, as in "1h 30m".
		/// </summary>
		public const string TWO_PART_TIMESPAN_FORMAT = "{0}{1} {2}{3}";
		private CountDown CountDown;
		/// <summary>
		/// Translated once, on first use, from View.FormatPatternKey, then reused. The pattern
		/// receives the formatted time as {0}.
		/// </summary>
		private string FormatPattern;
		private string DaysAbbreviation;
		private string HoursAbbreviation;
		private string MinutesAbbreviation;
		private string SecondsAbbreviation;

		public FormattedCountDownTextUpdaterViewMediator()
		{
		}

		[Inject]
		public FormattedCountDownTextUpdaterView View { private get; set; }
		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }
		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		public override void OnRegister()
		{
			// The abbreviations must be loaded before SetupCountDown, because SetupCountDown
			// writes the first text right away.
			DaysAbbreviation = LocalizationMapper.TranslateString(LOC_TIMESPAN_DAYS_ABBR);
			HoursAbbreviation = LocalizationMapper.TranslateString(LOC_TIMESPAN_HOURS_ABBR);
			MinutesAbbreviation = LocalizationMapper.TranslateString(LOC_TIMESPAN_MINUTES_ABBR);
			SecondsAbbreviation = LocalizationMapper.TranslateString(LOC_TIMESPAN_SECONDS_ABBR);
			View.EndOfCountDownChangedSignal.AddListener(HandleEndOfCountDownChange);
			SetupCountDown();
		}

		public override void OnRemove()
		{
			View.EndOfCountDownChangedSignal.RemoveListener(HandleEndOfCountDownChange);
			if (CountDown != null)
			{
				CountDown.CountdownIntervalSignal.RemoveListener(HandleCountdownInterval);
				CountDown.Cancel();
			}
		}

		private void SetupCountDown()
		{
			// Without an end time no countdown is created and the text is left as it is.
			if (!View.EndOfCountDown.HasValue)
			{
				return;
			}
			CountDown = new CountDown(View.EndOfCountDown.Value, 1f, RoutineRunner);
			CountDown.CountdownIntervalSignal.AddListener(HandleCountdownInterval);
			// Writes the text immediately rather than waiting for the first interval tick.
			UpdateText(CountDown.TimeRemaining());
		}

		private void HandleCountdownInterval(TimeSpan timespan)
		{
			// At zero or below the text is not updated. The view's completion signal is dispatched
			// instead.
			if (timespan.TotalSeconds > 0)
			{
				UpdateText(timespan);
			}
			else
			{
				View.CountDownCompleteSignal.Dispatch();
			}
		}

		private void HandleEndOfCountDownChange()
		{
			// Cancels the old countdown so two countdowns don't write to the same text.
			if (CountDown != null)
			{
				CountDown.Cancel();
			}
			SetupCountDown();
		}

		private void UpdateText(TimeSpan timeRemaining)
		{
			if (string.IsNullOrEmpty(FormatPattern))
			{
				FormatPattern = LocalizationMapper.TranslateString(View.FormatPatternKey);
			}
			string text = string.Format(FormatPattern, SimpleTimeSpanFormat(timeRemaining));
			View.SettableText.SetText(text);
		}

		/// <summary>
		/// Picks the two largest units that apply, with components truncated rather than rounded.
		/// For 1 day 3 h 20 min it gives "1d 3h". For 90 minutes, TotalHours is 1.5, giving "1h
		/// 30m". For 45 s it gives "45s".
		/// </summary>
		private string SimpleTimeSpanFormat(TimeSpan timespan)
		{
			if (timespan.TotalDays >= 1)
			{
				return string.Format(TWO_PART_TIMESPAN_FORMAT,
						timespan.Days, DaysAbbreviation, timespan.Hours, HoursAbbreviation);
			}
			if (timespan.TotalHours >= 1)
			{
				return string.Format(TWO_PART_TIMESPAN_FORMAT,
						timespan.Hours, HoursAbbreviation, timespan.Minutes, MinutesAbbreviation);
			}
			if (timespan.TotalMinutes >= 1)
			{
				return string.Format(TWO_PART_TIMESPAN_FORMAT,
						timespan.Minutes, MinutesAbbreviation, timespan.Seconds, SecondsAbbreviation);
			}
			return string.Format(ONE_PART_TIMESPAN_FORMAT, timespan.Seconds, SecondsAbbreviation);
		}
	}
}
