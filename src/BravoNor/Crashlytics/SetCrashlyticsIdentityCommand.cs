using BravoNor.Application;
using BravoNor.Identity;

namespace BravoNor.Crashlytics
{
	/// <summary>
	/// Names the player in crash reports by the identity UpdateIdentityCommand set.
	/// </summary>
	public class SetCrashlyticsIdentityCommand : TimedCommand
	{
		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public CrashReportEnhancer CrashReportEnhancer { private get; set; }

		protected override void OnExecute()
		{
			if (IdentityProvider.HasIdentity())
			{
				CrashReportEnhancer.SetUserIdentifier(IdentityProvider.GetIdentity());
			}
		}
	}
}
