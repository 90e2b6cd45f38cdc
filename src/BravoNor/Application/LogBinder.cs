/*
 * Registers the logging services, the upload-log command and its view mediator on a context.
 * MvcsContextBinder.Bind applies the injections first, then the mediators, then the commands.
 * Every injection is CrossContext, so other contexts resolve these same bindings.
 */
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Application
{
	/// <summary>
	/// All log-related bindings, for the main Application project.
	/// </summary>
	public class LogBinder : MvcsContextBinder
	{
		/// <summary>
		/// Returns a fresh binder on each call; the binder holds no state.
		/// </summary>
		public static MvcsContextBinder GetInstance()
		{
			return new LogBinder();
		}

		/// <summary>
		/// Where two Bind calls are chained, both types resolve to one singleton instance. For
		/// example, Logger and NimbleLogLevelChanger share the same UnityLogger.
		/// </summary>
		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// Core logger
			injectionBinder.Bind<Logger>().Bind<NimbleLogLevelChanger>().To<UnityLogger>().ToSingleton().CrossContext();

			// Server Logger
			injectionBinder.Bind<ChannelLogger>().Bind<ChannelLoggerServer>().To<ChannelLoggerServer>().ToSingleton().CrossContext();

			// Display Log to Unity
			injectionBinder.Bind<UnityChannelLogger>().Bind<LogLevelChanger>().To<UnityChannelLogger>().ToSingleton().CrossContext();

			// Recording log outputs
			injectionBinder.Bind<ChannelLoggerHistory>().ToSingleton().CrossContext();
			injectionBinder.Bind<ChannelLoggerHistoryQueueAdapter>().ToSingleton().CrossContext();
			injectionBinder.Bind<ChannelHistoryQueue>().ToSingleton().CrossContext();

			// Saving log history to the disk
			injectionBinder.Bind<ChannelLoggerHistoryPersistorFactory>().ToSingleton().CrossContext();
			injectionBinder.Bind<LoggerHistoryUpdater>().ToSingleton().CrossContext();
			// This binding has no ToSingleton, and neither do the provider and cleaner below, so
			// each injection of them gets its own new instance.
			injectionBinder.Bind<LogHistoryController>().To<LogHistoryController>().CrossContext();

			// Uploading logs
			injectionBinder.Bind<ShowUploadLogScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<LogHistoryCollectionProvider>().To<LogHistoryCollectionProvider>().CrossContext();
			injectionBinder.Bind<LogUploader>().ToSingleton().CrossContext();
			injectionBinder.Bind<LogHistoryCleaner>().To<LogHistoryCleaner>().CrossContext();
			injectionBinder.Bind<LogViewShower>().ToSingleton().CrossContext();
		}

		public override void BindCommands(ICommandBinder commandBinder)
		{
			// Dispatching ShowUploadLogScreenSignal runs ShowUploadLogScreenCommand.
			commandBinder.Bind<ShowUploadLogScreenSignal>().To<ShowUploadLogScreenCommand>();
		}

		public override void BindMediators(IMediationBinder mediationBinder)
		{
			// Each UploadLogView gets an UploadLogViewMediator attached.
			mediationBinder.Bind<UploadLogView>().To<UploadLogViewMediator>();
		}
	}
}
