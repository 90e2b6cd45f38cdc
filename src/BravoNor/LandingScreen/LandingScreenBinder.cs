/*
 * Registers the landing screen's injection bindings and maps its signals to commands.
 * LoadAssetsAndShowLandingScreenSignal runs its commands in sequence. The bundle download steps
 * are included only when AssetBundlePrefs leaves downloading enabled, and both chains end in
 * ShowLandingScreenCommand. LandingScreenStartSignal queues landing events, updates the arena
 * state, and then fires the events.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Draper;
using BravoNor.HeadQuarters;
using BravoNor.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.LandingScreen
{
    public class LandingScreenBinder : MvcsContextBinder
    {
        /// <summary>
        /// Returns a new binder on every call; no shared instance is kept.
        /// </summary>
        public static LandingScreenBinder GetInstance()
        {
            return new LandingScreenBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // CrossContext shares these two signal singletons with other contexts, so a dispatch
            // made elsewhere reaches the commands bound below.
            injectionBinder.Bind<ShowLandingScreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<LoadAssetsAndShowLandingScreenSignal>().ToSingleton().CrossContext();
            // The remaining bindings are singletons local to this context.
            injectionBinder.Bind<ShowArenaAsLockedSignal>().ToSingleton();
            injectionBinder.Bind<ShowArenaAsUnlockedSignal>().ToSingleton();
            injectionBinder.Bind<LandingScreenEventManager>().ToSingleton();
            injectionBinder.Bind<ZombieHqUnlockSequenceStartSignal>().ToSingleton();
            injectionBinder.Bind<LandingScreenStoreTutorialStartSignal>().ToSingleton();
            // Bound to itself without ToSingleton, so each injection receives a new instance.
            injectionBinder.Bind<LandingScreenPrefabListLoadableScreen>().To<LandingScreenPrefabListLoadableScreen>();
        }

        public override void BindCommands(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            // The preference is read once, when commands are bound; later changes do not switch
            // chains for bindings already made.
            if (AssetBundlePrefs.DisableAssetBundleDownload)
            {
                commandBinder
                .Bind<LoadAssetsAndShowLandingScreenSignal>()
                //Asset Bundle Downloading and Installing
                .To<DisableDraperInterstitialsCommand>()
                .To<ShowLandingScreenCommand>()
                .InSequence();
            }
            else
            {
                commandBinder
                .Bind<LoadAssetsAndShowLandingScreenSignal>()
                //Asset Bundle Downloading and Installing
                .To<DisableDraperInterstitialsCommand>()
                .To<StopBackgroundDownloadCommand>()
                .To<DownloadAllBundlesCommand>()
                .To<CopyPostFtueStreamingAudioCommand>()
                .To<ShowLandingScreenCommand>()
                .InSequence();
            }

            commandBinder.Bind<ShowLandingScreenSignal>().To<ShowLandingScreenCommand>();
            // Bound without InSequence, so the three commands start in binding order, but a
            // command that retains does not hold back the next one.
            commandBinder.Bind<LandingScreenStartSignal>().To<QueueLandingScreenEventsCommand>().To<UpdateArenaStateCommand>().To<FireLandingScreenEventsCommand>();
            commandBinder.Bind<ZombieHqUnlockSequenceShownSignal>().To<ShowZombieHqUnlockNarrativeCommand>();
        }
    }
}
