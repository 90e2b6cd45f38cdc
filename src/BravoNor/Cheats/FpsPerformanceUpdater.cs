/*
 * Measures frame rate. On every Update signal it adds the instantaneous fps to an accumulator.
 * UpdateData then turns the accumulated frames into one interval value and folds that value into a
 * running average, a low and a high, caching formatted strings. UpdateView copies those cached
 * strings into the view. The reset button clears the average, low and high, but not the
 * under-threshold count or the total frame count.
 */
using UnityEngine;

namespace BravoNor.Cheats
{
	public class FpsPerformanceUpdater : PerformanceUpdater
	{
		public FpsPerformanceUpdater(CheatsPerformanceMetricsView view)
		{
			View = view;
			View.UpdateSignal.AddListener(UpdatePerformanceMetrics);
			View.OnResetCountersButtonClickedSignal.AddListener(ResetCounters);
		}

		// Constants.
		private const float MIN_FPS_THRESHOLD = 30f;
		private const float FREQUENCY = 0.5f;
		private const int NB_DECIMAL = 1;

		private readonly CheatsPerformanceMetricsView View;

		// Internal data.
		private float Accum;
		private int FramesThisInterval;
		private long TotalFramesCount;

		// Temp data.
		private string SFps;
		private string AverageFpsString;
		private string LowFpsString;
		private string HighFpsString;

		// Fps data.
		private int FpsUnderThresholdCount;

		// Frame data.
		private float AverageFps;
		private float HighFps;
		private float TotalFpsSamples;
		private bool FirstUpdate = true;

		/// <summary>
		/// Starts at float.MaxValue so the first interval value always becomes the low.
		/// </summary>
		private float LowFps = float.MaxValue;

		private void ResetCounters()
		{
			TotalFpsSamples = 0;
			AverageFps = 0;
			LowFps = float.MaxValue;
			HighFps = 0;
		}

		private void UpdatePerformanceMetrics()
		{
			// Time.deltaTime is already scaled by timeScale, so this gives frames per real second.
			// For example, a 0.02 s unscaled frame gives 50 whatever the timeScale.
			var fps = Time.timeScale / Time.deltaTime;
			Accum += fps;

			// The first frame is never counted, and a value of zero or less is not counted either.
			if (FirstUpdate == false && fps > 0 && fps < MIN_FPS_THRESHOLD)
			{
				FpsUnderThresholdCount++;
			}

			FramesThisInterval++;
			TotalFramesCount++;
			FirstUpdate = false;
		}

		public void UpdateData()
		{
			// This is computed before the guard. With zero frames the result is not used, and the
			// accumulators are still cleared below.
			var fps = Accum / FramesThisInterval;

			if (FramesThisInterval > 0)
			{
				TotalFpsSamples++;
				SFps = GetFpsString(fps);

				// Incremental mean. With an average of 40 over 2 samples and a new value of 55,
				// TotalFpsSamples becomes 3, giving (40*2 + 55) / 3 = 45.
				AverageFps = ((AverageFps * (TotalFpsSamples - 1)) + fps) / TotalFpsSamples;
				AverageFpsString = GetFpsString(AverageFps);

				if (fps < LowFps)
				{
					LowFps = fps;
					LowFpsString = GetFpsString(fps);
				}
				if (fps > HighFps)
				{
					HighFps = fps;
					HighFpsString = GetFpsString(fps);
				}
			}

			Accum = 0.0f;
			FramesThisInterval = 0;
		}

		public void UpdateView()
		{
			View.CurrentFpsText.text = SFps;

			View.AverageFpsText.text = AverageFpsString;
			View.LowFpsText.text = LowFpsString;
			View.HighFpsText.text = HighFpsString;
			View.FpsUnderThresholdCountText.text = FpsUnderThresholdCount.ToString();

			View.FrameCountText.text = TotalFramesCount.ToString();
		}

		private string GetFpsString(float fps)
		{
			// Uses a fixed-point format with one decimal, so 59.96 shows as "60.0".
			return fps.ToString("f" + Mathf.Clamp(NB_DECIMAL, 0, 10));
		}
	}
}
