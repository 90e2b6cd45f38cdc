/*
 * Registers the generic message box and error box wiring. The signals are cross-context
 * singletons, each bound to the command it triggers, and the error view is bound to its mediator.
 */
using BravoNor.Application;
using BravoNor.NetworkRequest;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Common
{
	public class GenericErrorBinder : MvcsContextBinder
	{
		public GenericErrorBinder()
		{
		}

		/// <summary>
		/// Each call returns a new binder instance.
		/// </summary>
		public static GenericErrorBinder GetInstance()
		{
			return new GenericErrorBinder();
		}

		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// Singleton plus CrossContext means every context injects the same signal instance, so
			// a dispatch from any context reaches these commands.
			injectionBinder.Bind<ConfigureGenericMessageBoxSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ConfigureGenericYesNoMessageBoxSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowGenericMessageBoxSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowDeviceNotSupportedMessageSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowGenericYesNoMessageBoxSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowGenericErrorMessageBoxSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<HideGenericErrorMessageSignal>().ToSingleton().CrossContext();
			// Not a singleton, so each injection receives a new screen.
			injectionBinder.Bind<GenericErrorMessageBoxScreen>().To<GenericErrorMessageBoxScreen>();
		}

		public override void BindCommands(ICommandBinder commandBinder)
		{
			commandBinder.Bind<ShowGenericMessageBoxSignal>().To<ShowGenericMessageBoxCommand>();
			// Both commands run for one dispatch: the network spinner is hidden first, then the
			// unsupported-device message is shown.
			commandBinder.Bind<ShowDeviceNotSupportedMessageSignal>().To<HideNetworkRequestSpinnerCommand>().To<ShowDeviceNotSupportedMessageCommand>();
			commandBinder.Bind<ShowGenericYesNoMessageBoxSignal>().To<ShowGenericYesNoMessageBoxCommand>();
			commandBinder.Bind<ShowGenericErrorMessageBoxSignal>().To<ShowGenericErrorMessageBoxCommand>();
			commandBinder.Bind<HideGenericErrorMessageSignal>().To<HideGenericErrorMessageCommand>();
		}

		public override void BindMediators(IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<ApplicationErrorView>().To<ApplicationErrorViewMediator>();
		}
	}
}
