/*
 * Registers the bindings for the settings screen context: five shared singletons, ten
 * view-to-mediator pairs and the command run by ShowScreenSignal.
 */
using BravoNor.Application;
using BravoNor.SettingsScreen;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.command.api;

namespace BravoNor.Common
{
	public class SettingsScreenBinder : MvcsContextBinder
	{
		public SettingsScreenBinder()
			: base()
		{
		}

		/// <summary>
		/// Returns a new binder on every call, not a shared instance.
		/// </summary>
		public static SettingsScreenBinder GetInstance()
		{
			return new SettingsScreenBinder();
		}

		/// <summary>
		/// CrossContext makes each singleton one instance shared with other contexts. A signal
		/// dispatched here therefore reaches listeners bound in those contexts, and the model state
		/// is seen by both.
		/// </summary>
		public override void BindInjections(IInjectionBinder binder)
		{
			binder.Bind<ScreenIsVisibleSignal>().ToSingleton().CrossContext();
			binder.Bind<ShowScreenSignal>().ToSingleton().CrossContext();
			binder.Bind<CloseSettingsScreenSignal>().ToSingleton().CrossContext();
			binder.Bind<SettingsLoadableScreen>().ToSingleton().CrossContext();
			binder.Bind<SettingsScreenModel>().ToSingleton().CrossContext();
		}

		/// <summary>
		/// Each view type gets its mediator created when an instance of that view registers with
		/// the context.
		/// </summary>
		public override void BindMediators(IMediationBinder mediationBinder)
		{

			mediationBinder.Bind<ConcedeButtonView>().To<ConcedeButtonViewMediator>();
			mediationBinder.Bind<SettingsTabView>().To<SettingsTabViewMediator>();
			mediationBinder.Bind<SettingsScreenView>().To<SettingsScreenViewMediator>();
			mediationBinder.Bind<SfxSliderView>().To<SfxSliderViewMediator>();
			mediationBinder.Bind<MusicSliderView>().To<MusicSliderViewMediator>();
			mediationBinder.Bind<ViewLegalUrlButtonView>().To<ViewLegalUrlButtonViewMediator>();
			mediationBinder.Bind<NotificationsToggleView>().To<NotificationsToggleViewMediator>();
			mediationBinder.Bind<FullscreenToggleView>().To<FullscreenToggleViewMediator>();
			mediationBinder.Bind<SetUsageSharingButtonView>().To<SetUsageSharingButtonViewMediator>();
			mediationBinder.Bind<AccountInfoButtonView>().To<AccountInfoButtonMediator>();
		}

		/// <summary>
		/// Each dispatch of ShowScreenSignal runs a new ShowScreenCommand.
		/// </summary>
		public override void BindCommands(ICommandBinder commandBinder)
		{
			commandBinder.Bind<ShowScreenSignal>().To<ShowScreenCommand>();
		}
	}
}
