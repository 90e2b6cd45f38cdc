/*
 * Sets up the dependency injection bindings and the signal-to-command sequences used when entering
 * a game. Shared models and helpers are bound cross-context, so other contexts resolve the same
 * instances. Each signal runs its commands in the listed order, so later commands can rely on data
 * that earlier ones prepared.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.HeroSelect;
using BravoNor.Matchmaking;
using BravoNor.ProgressionScreen;
using BravoNor.Quests;
using BravoNor.PVP;
using BravoNor.VersusScreen;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class GameEntryFlowBinder : MvcsContextBinder
    {
        public GameEntryFlowBinder()
        {
        }

        public static MvcsContextBinder GetInstance()
        {
            return new GameEntryFlowBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<PreGamePlayerSelectionModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameConfigPlayerSelectionDataSetter>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameConfig>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameConfigUtils>().ToSingleton().CrossContext();
            injectionBinder.Bind<MatchType>().To<MatchType>().ToSingleton().CrossContext();
            // Bound without ToSingleton, so each injection gets its own BoardNameDecider, unlike
            // the other cross-context bindings here.
            injectionBinder.Bind<BoardNameDecider>().To<BoardNameDecider>().CrossContext();
            // Not cross-context, so only this context's injections receive this singleton.
            injectionBinder.Bind<PlayerSelectionSoundEffectSender>().ToSingleton();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            // Copies the node's config into the selection data and finalizes deck and hero before
            // opponent setup. It then halts quest refresh and shows the game.
            commandBinder.Bind<ShowGameSignal>()
                .To<CopyNodeConfigIntoPlayerSelectionDataCommand>()
                .To<FinalizeDeckSelectionCommand>()
                .To<FinalizeHeroSelectionCommand>()
                .To<InitializeOpponentDataCommand>()
                .To<HaltScheduledQuestRefreshCommand>()
                .To<ShowGameCommand>()
                .InSequence();

            commandBinder.Bind<ShowMatchMakingSignal>()
                .To<CopyPlayerChoiceIntoPlayerSelectionDataCommand>()
                .To<FinalizeDeckSelectionCommand>()
                .To<FinalizeHeroSelectionCommand>()
                .To<ShowMatchmakingCommand>()
                .InSequence();

            commandBinder.Bind<NodeSelectedForPlaySignal>()
                .To<FinalizeDeckSelectionCommand>()
                .To<FinalizeHeroSelectionCommand>()
                .To<LoadScreenForNodeCommand>()
                .InSequence();

            // Shows the versus screen before the game; this sequence does no deck or hero
            // finalization.
            commandBinder.Bind<ShowVersusScreenAndEnterGameSignal>()
                .To<InitializeOpponentDataCommand>()
                .To<ShowVersusScreenCommand>()
                .To<HaltScheduledQuestRefreshCommand>()
                .To<ShowGameCommand>()
                .InSequence();
        }
    }
}
