using BravoNor.Application;

namespace BravoNor.Crashlytics
{
	/// <summary>
	/// Marks the reports from here on as made while the app shuts down.
	/// </summary>
	public class CrashlyticsAppIsShuttingDownCommand : HeroesCommand
	{
		[Inject]
		public CrashReportEnhancer CrashReportEnhancer { private get; set; }

		public override void Execute()
		{
			CrashReportEnhancer.SetKeyValue(CrashReportEnhancerKeys.SHUTTING_DOWN, true.ToString());
		}
	}
}
