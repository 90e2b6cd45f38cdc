using BravoNor.Application;
using BravoNor.Game;

namespace BravoNor.Crashlytics
{
	/// <summary>
	/// Records the asset manifest version in use, after any update, as a crash report key.
	/// </summary>
	public class ReportAssetVersionToCrashlyticsCommand : TimedCommand
	{
		[Inject]
		public ManifestVersion ManifestVersion { private get; set; }

		[Inject]
		public CrashReportEnhancer CrashReportEnhancer { private get; set; }

		protected override void OnExecute()
		{
			CrashReportEnhancer.SetKeyValue(CrashReportEnhancerKeys.CURRENT_ASSET_VERSION, ManifestVersion.GetValue().ToString());
		}
	}
}
