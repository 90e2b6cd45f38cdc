using UnityEngine;

namespace BravoNor.AutomationServer
{
	/// <summary>
	/// The recorder the app starts with. It exists before any context (AppRoot records AppStart
	/// with it), so it is a single instance; AutomationBinder binds it and its data.
	/// </summary>
	public class DefaultAutomationTimeRecorder : AutomationTimeRecorder
	{
		private static DefaultAutomationTimeRecorder Instance;

		public readonly AutomationServerData Data = new AutomationServerData();

		public static DefaultAutomationTimeRecorder GetInstance()
		{
			if (Instance == null)
			{
				Instance = new DefaultAutomationTimeRecorder();
			}
			return Instance;
		}

		public void RecordTransitionTime(ScreenRequest request, float startTime)
		{
			RecordTime("Transition:" + request.Name, startTime);
		}

		public void RecordTime(string name, float startTime)
		{
			float elapsed = GetCurrentTime() - startTime;
			if (!Data.Timings.ContainsKey(name))
			{
				Data.Timings[name] = new System.Collections.Generic.List<float>();
			}
			Data.Timings[name].Add(elapsed);
		}

		/// <summary>
		/// Keeps the time a step was first reached since startup.
		/// </summary>
		public void RecordTimingStep(TimingStep step)
		{
			string name = step.ToString();
			if (!Data.TimingSteps.ContainsKey(name))
			{
				Data.TimingSteps[name] = GetCurrentTime();
			}
		}

		public float GetCurrentTime()
		{
			return Time.realtimeSinceStartup;
		}
	}
}
