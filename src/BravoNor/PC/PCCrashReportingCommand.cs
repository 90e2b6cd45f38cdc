using BravoNor.Application;
using BravoNor.Crashlytics;
using BravoNor.Identity;
using UnityEngine;

namespace BravoNor.PC
{
	/// <summary>
	/// Reports each exception the game logs: the error data of the identity, free memory and last
	/// web request providers go in as keys, then the exception with its stack trace. Starting it
	/// twice keeps one listener.
	/// </summary>
	public class PCCrashReportingCommand : TimedCommand
	{
		[Inject]
		public ICustomErrorLogDataAggregator ErrorLogDataAggregator { private get; set; }

		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public WwwRequestErrorLogDataProvider WwwRequestErrorLogDataProvider { private get; set; }

		[Inject]
		public CrashReportEnhancer CrashReportEnhancer { private get; set; }

		private static PCCrashReportingCommand Reporter;

		protected override void OnExecute()
		{
			if (Reporter != null)
			{
				return;
			}

			ErrorLogDataAggregator.AddProvider(new IdentityErrorLogDataProvider(IdentityProvider));
			ErrorLogDataAggregator.AddProvider(new MemoryInfoErrorLogDataProvider());
			ErrorLogDataAggregator.AddProvider(WwwRequestErrorLogDataProvider);

			Reporter = this;
			UnityEngine.Application.logMessageReceived += HandleLogMessageReceived;
		}

		private void HandleLogMessageReceived(string condition, string stackTrace, LogType type)
		{
			if (type != LogType.Exception)
			{
				return;
			}

			foreach (var entry in ErrorLogDataAggregator.GetCustomErrorLogData())
			{
				CrashReportEnhancer.SetKeyValue(entry.Key, entry.Value);
			}
			CrashReportEnhancer.Log("{0}\n{1}", condition, stackTrace);
		}
	}
}
