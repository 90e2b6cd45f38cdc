/*
 * Adapter that implements the BestHTTP logger interface on top of the app's logging setup. The
 * constructor stores the collaborators and sets the format strings. Each time the reported Level
 * is read, it is computed again from the NET channel threshold in LogLevelChanger.
 */
using BestHTTP.Logger;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using System;
using System.Diagnostics;

using UnityDebug=UnityEngine.Debug;


namespace BravoNor.NetworkRequest {

	public class BestHttpChannelLogger : ILogger {

		private readonly ChannelLogger ChannelLogger;
		private readonly LogLevelChanger LogLevelChanger; 
		private readonly IActionRouter ActionRouter;
		
		public BestHttpChannelLogger(ChannelLogger channelLogger, LogLevelChanger logLevelChanger, IActionRouter actionRouter) {
			ChannelLogger = channelLogger;
			LogLevelChanger = logLevelChanger;
			ActionRouter = actionRouter;
			FormatVerbose = "[BestHttp I] [{0}]: {1}";
			FormatInfo = "[BestHttp I] [{0}]: {1}";
			FormatWarn = "[BestHttp W] [{0}]: {1}";
			FormatErr = "[BestHttp Err] [{0}]: {1}";
			FormatEx = "[BestHttp Ex] [{0}]: {1} - Exception: {2}";
			Level = UnityDebug.isDebugBuild ? Loglevels.Warning : Loglevels.Error;
		}

		public Loglevels Level { 
			
			get {
				// For example, a NET threshold of Information yields Warning, and Warning yields
				// Error. Debug yields Information and Verbose yields All, while Error or any
				// unlisted value yields None.
				switch (LogLevelChanger.GetThreshold("NET")) {
					case ChannelLoggerLevel.Debug:
						return Loglevels.Information;
					case ChannelLoggerLevel.Warning:
						return Loglevels.Error;
					case ChannelLoggerLevel.Verbose:
						return Loglevels.All;
					case ChannelLoggerLevel.Information:
						return Loglevels.Warning;
					case ChannelLoggerLevel.Error:
						return Loglevels.None;
					default:
						return Loglevels.None;
				}
			}
			set {

			}

		}
		public string FormatVerbose { get; set; }
		public string FormatInfo { get; set; }
		public string FormatWarn { get; set; }
		public string FormatErr { get; set; }
		public string FormatEx { get; set; }
    
		public void Verbose(string division, string verb) {
		}

		public void Information(string division, string info) {
		}

		public void Warning(string division, string warn) {
		}

		public void Error(string division, string err) {
		}

		public void Exception(string division, string msg, Exception ex) {
		}

		/// <summary>
		/// Because of the Conditional attribute, calls to this method, along with the evaluation of
		/// their arguments, are removed unless DEBUG is defined where they are compiled.
		/// </summary>
		[Conditional("DEBUG")]
		private void ConditionallySendMessageToMainThread(Action action) {
			ActionRouter.RouteActionToMainThread(action);
		}

	}

}
