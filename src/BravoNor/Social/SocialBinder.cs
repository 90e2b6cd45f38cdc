/*
 * Wires the social feature into the dependency injection context in three passes: service and
 * signal injections, view-to-mediator pairs, and signal-to-command routes. Most services and
 * signals are singletons, so every injection point shares one instance, and those marked
 * cross-context are also shared with other contexts. The command routes run the bound command on
 * each signal dispatch, so code elsewhere triggers social work by dispatching a signal such as
 * SetPresenceStatusSignal.
 */
using IxlaRia;
using BravoNor.Common;
using BravoNor.PVP;
using BravoNor.Engine;
using BravoNor.Identity;
using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.command.api;
using BravoNor.UI;

namespace BravoNor.Social
{
    public class SocialBinder : MvcsContextBinder
    {
        public override void BindInjections(IInjectionBinder injectionBinder)
        {
           injectionBinder.Bind<PresenceBroadcastSignal>().ToSingleton().CrossContext();
           // Code that injects SocialService receives the HeroesSocialService instance, which is
           // shared across contexts.
           injectionBinder.Bind<SocialService>().To<HeroesSocialService>().ToSingleton().CrossContext();
           // A singleton within this context only. The monitor listens to the observer bound below
           // and dispatches the network signals.
           injectionBinder.Bind<INetworkMonitorService>().To<SocialNetworkMonitorService>().ToSingleton();
           injectionBinder.Bind<NetworkStatusObserver>().To<NetworkStatusObserver>().ToSingleton();
           injectionBinder.Bind<OnChatMessageSignal>().ToSingleton();
           injectionBinder.Bind<OnPendingInviteSignal>().ToSingleton();
           injectionBinder.Bind<TryDisplayFriendsScreenSignal>().ToSingleton();

           injectionBinder.Bind<HeroesPresence>().ToSingleton();
           injectionBinder.Bind<HeroesCustomPresenceMetadataService>().ToSingleton().CrossContext();

           // There is no ToSingleton here, so each injection point receives its own converter
           // instance.
           injectionBinder.Bind<IFriendRankDataConverter>().To<FriendRankDataConverter>().CrossContext();
           injectionBinder.Bind<IFriendRankDataDtoConverter>().To<FriendRankDataDtoConverter>().CrossContext();
           // One rank service holds the shared in-memory map for every context that injects the
           // interface.
           injectionBinder.Bind<IFriendsRankService>().To<FriendsRankService>().ToSingleton().CrossContext();
           injectionBinder.Bind<FriendRankJsonDataService>().ToSingleton().CrossContext();

           injectionBinder.Bind<UpdateFriendsRankListSignal>().ToSingleton().CrossContext();
           injectionBinder.Bind<OnUpdateFriendsRankListCompleteSignal>().ToSingleton().CrossContext();
           injectionBinder.Bind<SocialTelemetryService>().ToSingleton().CrossContext();
           injectionBinder.Bind<HeroesSocialLocalizer>().ToSingleton();
           injectionBinder.Bind<HeroesSocialResourceLoader>().ToSingleton();

           injectionBinder.Bind<SocialLoginStatusChangedSignal>().ToSingleton().CrossContext();
           injectionBinder.Bind<SocialIdentityReconciliationSignal>().ToSingleton().CrossContext();
           injectionBinder.Bind<SocialAccountSelectionSignal>().ToSingleton().CrossContext();

           // These are not cross-context, so the network signals and their commands stay within
           // this context.
           injectionBinder.Bind<NetworkLostSignal>().ToSingleton();
           injectionBinder.Bind<NetworkRestoredSignal>().ToSingleton();
           // Bound as a cross-context singleton and routed to a command below, so a dispatch from
           // any context runs SetPresenceStatusCommand.
           injectionBinder.Bind<SetPresenceStatusSignal>().ToSingleton().CrossContext();
           injectionBinder.Bind<SocialPresenceSetCustomMetadataSignal>().ToSingleton().CrossContext();
           injectionBinder.Bind<SocialChallengeAllowClientOpponentDenialSignal>().ToSingleton().CrossContext();
           injectionBinder.Bind<SocialChallengeGetClientOpponentDenialReasonSignal>().ToSingleton().CrossContext();
       }

        public override void BindMediators(IMediationBinder mediationBinder)
        {
           // Each view type gets its mediator when the view is registered in this context.
           mediationBinder.Bind<ChatHudIconView>().To<ChatHudIconViewMediator>();
           mediationBinder.Bind<ChallengeHoldingTankView>().To<ChallengeHoldingTankMediator>();
           mediationBinder.Bind<ManualChallengeView>().To<ManualChallengeMediator>();
           mediationBinder.Bind<InitialLoginPromptView>().To<InitialLoginPromptMediator>();
           mediationBinder.Bind<SocialNameDisplayView>().To<SocialNameDisplayMediator>();
       }

        public override void BindCommands(ICommandBinder commandBinder)
        {
           // UpdateFriendsRankListSignal runs its command here; the completion signal bound above
           // is the one the rank service dispatches.
           commandBinder.Bind<UpdateFriendsRankListSignal>().To<UpdateFriendsRankListCommand>();

           commandBinder.Bind<ShowPersonaNameSelectorSignal>().To<ShowPersonaNameSelectorCommand>();

           commandBinder.Bind<StartChallengeGameSignal>().To<StartChallengeGameCommand>();
           commandBinder.Bind<ShowManualChallengeScreenSignal>().To<ShowManualChallengeScreenCommand>();
           commandBinder.Bind<SetPresenceStatusSignal>().To<SetPresenceStatusCommand>();
           commandBinder.Bind<ShowInitialLoginPromptSignal>().To<ShowInitialLoginPromptCommand>();
           commandBinder.Bind<NetworkLostSignal>().To<SocialHandleNetworkLostCommand>();
           commandBinder.Bind<NetworkRestoredSignal>().To<SocialHandleNetworkRestoredCommand>();
           commandBinder.Bind<SocialAudioeventGeneratorInjectSignal>().To<SocialAudioEventGeneratorInjectCommand>();
           commandBinder.Bind<HandleClientChallengeOverrideRequestSignal>().To<HandleClientChallengeOverrideRequestCommand>();

           // Every login status change runs this command, including the one the online-required
           // popup dispatches when it closes.
           commandBinder.Bind<SocialLoginStatusChangedSignal>().To<CheckForProgressiveRegistrationRecording>();
        }

        /// <summary>
        /// Builds a new binder on every call rather than caching one.
        /// </summary>
        public static SocialBinder GetInstance()
        {
            return new SocialBinder();
        }
    }
}
