using System.Collections.Generic;
using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
using Carrot;
using BravoNor.Common;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;


namespace IxlaRia
{
    public class StartSignal : strange.extensions.signal.impl.Signal
    {
    }

    #region Context
    /// <summary>
    /// Handles application lifecycle, sets up mapping between views and view related mediators, etc.
    /// </summary>
    public abstract class IxlaRiaContext : MVCSContext
    {
		/// <summary>
		/// Abstract function: Declare your client specific injector bindings.
		/// </summary>
		protected abstract void BindClientInjectorBindings();

		/// <summary>
		/// Abstract function: Declare your client specific mediator bindings.
		/// </summary>
		protected abstract void BindClientMediatorBindings();

		/// <summary>
		/// Abstract function: Declare your client specific command and signal bindings.
		/// </summary>
		protected abstract void BindClientCommandBindings();

		/// <summary>
		/// MANUAL_LAUNCH means the context does not start by itself; Launch must be called, which
		/// IxlaRiaInterface.Launch does.
		/// </summary>
		public IxlaRiaContext(MonoBehaviour view)
			: base(view, ContextStartupFlags.MANUAL_LAUNCH)
        {
        }


        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            // The default command binder is swapped for SignalCommandBinder so signals, not
            // events, trigger commands; the old binding must be removed first or Bind would add to
            // it.
            injectionBinder.Unbind<ICommandBinder>();
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();

        }

        public override void Launch()
        {
            // StartSignal must already be bound in mapBindings, so Launch has to come after the
            // bindings are mapped.
            var startSignal = injectionBinder.GetInstance<StartSignal>();

            #region Start app

            startSignal.Dispatch();

            #endregion
        }

        protected override void mapBindings()
        {
			// Get subBinders from internal library and the client.
			List<BinderHelper> binders = GetSubBinders();
			// Game binders go after the library binders, so within each phase they bind later and
			// can build on library bindings.
			AddGameSubBinders(binders);

			// Give the BinderHelper a chance to cache the injectionbinder, mediation binder and command binder.
			SetBindersInBinderHelper();

			// Bind core injector bindings.
			BindInjectorBindings ();

			// Give the sub binders a chance to bind core injector bindings.
			for (int i = 0; i < binders.Count; i++)
			{
				// The phases run in a fixed order, injections, then mediators, then commands, so
				// commands and mediators can rely on every injection binding being present.
				binders[i].BindInjections();
			}

			// Bind client specific injector bindings.
			BindClientInjectorBindings();

			// Bind core mediator bindings.
			BindMediatorBindings();

			// Give the sub binders a chance to bind mediator bindings.
			for (int i = 0; i < binders.Count; i++)
			{
				binders[i].BindMediators();
			}

			// Bind client specific mediator bindings.
			BindClientMediatorBindings();

			// Bind core command/signal bindings
			BindCommandBindings();

			// Give the sub binders a chance to bind command/signal bindings.
			for (int i = 0; i < binders.Count; i++)
			{
				binders[i].BindCommands();
			}

			// Bind the client specific command/signal bindings.
			BindClientCommandBindings();
        }

		/// <summary>
		/// Set the injectionbinder, mediation binder and command binder in binder helper, 
		/// so we can have syntactic sugar when adding binders.
		/// </summary>
		private void SetBindersInBinderHelper()
		{
			// These are static, so the last context to map bindings supplies the binders used by
			// every BinderHelper.
			BinderHelper.SetInjectionBinder(injectionBinder);
			BinderHelper.SetMediationBinder(mediationBinder);
			BinderHelper.SetCommandBinder(commandBinder);
		}

		/// <summary>
		/// Bind the core injector bindings.
		/// </summary>
		private void BindInjectorBindings()
		{
            injectionBinder.Bind<IxlaRiaWrapper>().ToSingleton();
            injectionBinder.Bind<IIxlaRiaCheats>().To<IxlaRiaCheats>().ToSingleton();
            injectionBinder.Bind<SetupResourceLoaderSignal>().ToSingleton();
            injectionBinder.Bind<SetupLocalizerSignal>().ToSingleton();
            injectionBinder.Bind<IxlaRiaLifecycleEventHandler>().ToSingleton();
            injectionBinder.Bind<NimbleTracking>().To<NimbleTrackingWrapper>().ToSingleton();
            injectionBinder.Bind<IdentityReconciliationController>().ToSingleton();
            injectionBinder.Bind<GoogleSignInSignal>().ToSingleton();
            injectionBinder.Bind<GoogleSignOutSignal>().ToSingleton();

            injectionBinder.Bind<IScreenLoader>().To<ScreenLoader>().ToSingleton();
            injectionBinder.Bind<IResourceLoader>().To<ResourceLoader>().ToSingleton();
            injectionBinder.Bind<ILocalizer>().To<Localizer>().ToSingleton();
            injectionBinder.Bind<IRoutineRunner>().To<CoroutineRunner>().ToSingleton();

		    // Bound to the existing config instance rather than a new singleton, so injected code
		    // and static IxlaRiaConfig.Instance callers see the same values.
		    injectionBinder.Bind<IIxlaRiaConfig>().To(IxlaRiaConfig.Instance);
		    injectionBinder.Bind<PlayerNameValidatorService>().ToSingleton();
		    injectionBinder.Bind<FacebookNameValidatorService>().ToSingleton();
		    injectionBinder.Bind<IxlaRiaUser>().ToSingleton();
            injectionBinder.Bind<ImageDownloadAndCacheService>().ToSingleton();
            injectionBinder.Bind<IxlaRiaClientDispatcher>().ToSingleton();
            injectionBinder.Bind<IFriendsNameValidator>().To<FriendsNameValidator>().ToSingleton();
		}

		/// <summary>
		/// Bind the core mediator bindings.
		/// </summary>
		private void BindMediatorBindings()
		{
			mediationBinder.Bind<FetchSocialDataView>().To<FetchSocialDataMediator>();
			mediationBinder.Bind<SecondaryAuthenticatorDataFetchUnsuccessfulView>().To<SecondaryAuthenticatorDataFetchUnsuccessfulMediator>();
		}

		/// <summary>
		/// Bind the core command bindings.
		/// </summary>
		private void BindCommandBindings()
		{
			// The commands run in this order on the first StartSignal only; Once drops the binding
			// afterwards, so a second dispatch starts nothing.
			commandBinder.Bind<StartSignal>().
                               		To<SetupAntViewRootCommand>().
                               		To<SetupIxlaRiaAppEventHandlerCommand>().
                               		To<SetupIxlaRiaIdentityComponentCommand>().
                                    To<SetupCheatManagerCommand>().
                                    To<ActivateGoogleSocialPlatformCommand>().
                                    Once();

            commandBinder.Bind<FetchSocialDataSignal>().To<FetchSocialDataCommand>();


            commandBinder.Bind<SecondaryAuthenticatorDataFetchUnsuccessfulSignal>().To<SecondaryAuthenticatorDataFetchUnsuccessfulCommand>();


            commandBinder.Bind<OnApplicationPausedSignal>().To<OnApplicationPausedCommand>();
            commandBinder.Bind<OnApplicationResumedSignal>().To<OnApplicationResumedCommand>();

			// A refetch request reruns the bootstrap-done command rather than a dedicated fetch
			// command.
			commandBinder.Bind<InitiateRefetchOfSocialDataSignal>().To<BootstrapDoneCommand>();
            commandBinder.Bind<SetupResourceLoaderSignal>().To<SetupResourceLoaderCommand>();
            commandBinder.Bind<SetupLocalizerSignal>().To<SetupLocalizerCommand>();
            commandBinder.Bind<OnChatMessageReceivedSignal>().To<ChatEventRecordRecievedCommand>();
            commandBinder.Bind<OnSentDirectChatMessageSignal>().To<ChatMessageSentCommand>();
            commandBinder.Bind<CachePlayerIdentitySignal>().To<CachePlayerIdentityCommand>();
		}



        /// <summary>
        /// Get all the subbinders in this library.
        /// </summary>
        /// <returns>List of BinderHelper</returns>
        private List<BinderHelper> GetSubBinders()
		{
			return new List<BinderHelper>
			{
				new BootstrapBinder(),
                new NimbleCommandsBinders(),
				new SocialInterfaceBinders(),
				new IdentityBinders(),
				new SecondaryAuthenticatorBinder(),
				new IxlaRiaTelemetryBinders(),
				new ReconnectBinder(),
				new ChatBinder(),
				new PresenceBinder(),
				new FriendsBinder(),
				new InvalidatePlayerDataBinders(),
				new MessagingServiceBinder(),
				new ChallengeBinder(),
				new AuthenticatorBinder(),
				new InboxBinder(),
				new GoogleBinder(),
				new DrateDorBinder(),
			};
		}

		/// <summary>
		/// Add the game specific sub binders.
		/// </summary>
		/// <param name="subBinders">Sub binders.</param>
		private void AddGameSubBinders(List<BinderHelper> subBinders)
		{
			subBinders.Add( new SocialViewBinders());
			subBinders.Add( new IdentityReconciliationViewBinder());
			subBinders.Add( new IdentitySettingsViewBinder());
			subBinders.Add( new FriendsViewBinder());
			subBinders.Add( new ChallengeViewBinder());
			subBinders.Add( new ChatViewBinder());
			subBinders.Add( new InboxViewBinder());
			subBinders.Add( new DrateDorViewBinder());
			subBinders.Add( new ToasterBinder());
			subBinders.Add( new NameEntryBinder());
			subBinders.Add( new NotConnectedViewBinder());
			subBinders.Add( new SocialButtonBinder());
            subBinders.Add( new ViewCheatBinder());
		}
		
    }
    #endregion
}
