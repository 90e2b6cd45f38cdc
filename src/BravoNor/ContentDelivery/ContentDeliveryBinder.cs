/*
 * Registers the content-delivery services and signals with the StrangeIoC injector, and wires
 * three command sequences that run when signals fire. Almost every binding is a cross-context
 * singleton, so all contexts share one resource cache, one downloader and one set of signals. A
 * few choices are made once, when bindings are made, from asset-bundle preferences and the
 * background-download check. Starting the download process runs the setup commands and then the
 * manifest chain, while a retry runs only the manifest chain. Both end by dispatching the
 * manifest-complete signal, which runs the FTUE group download and then dispatches the
 * bundle-download-complete signal.
 */
using BravoNor.Common;
using BravoNor.Multiplayer.Config;
using BravoNor.Application;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using BravoNor.CopernicusEvents;
using BravoNor.Crashlytics;
using BravoNor.NetworkRequest;
using BravoNor.Game;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.AssetBundles;
using System;
using UnityEngine;
using BravoNor.Multiplayer.Networking;
using BravoNor.Common.AssetBundles;
using BravoNor.Utilities;

namespace BravoNor.ContentDelivery
{
    public class ContentDeliveryBinder : MvcsContextBinder
    {
        public ContentDeliveryBinder() { }

        /// <summary>
        /// Returns a new binder on each call rather than a shared one; the binder declares no
        /// fields of its own.
        /// </summary>
        public static ContentDeliveryBinder GetInstance()
        {
            return new ContentDeliveryBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // CrossContext makes a binding visible to child contexts, and ToSingleton makes every
            // injection receive the same instance.
            injectionBinder.Bind<ResourceTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<ResourceCache>().To<HeroesResourceCache>().ToSingleton().CrossContext();
            // This is a named binding, so only injection points that ask for the ResourceLoader
            // name from the app root binding names receive this instantiator.
            injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton().ToName(BravoNor.Application.AppContext.AppRootBindingNames.ResourceLoader).CrossContext();
            // When the preference disables downloads, this binder binds nothing to
            // AssetBundleUriCreatorInterface.
            if (!AssetBundlePrefs.DisableAssetBundleDownload)
            {
                injectionBinder.Bind<AssetBundleUriCreatorInterface>().To<RemoteAssetBundleUriCreator>().ToSingleton().CrossContext();
            }
            injectionBinder.Bind<ResourceLoader>().To<BravoNor.Common.IdInterpreterLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<CardAssetUnloader>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroAssetUnloader>().ToSingleton().CrossContext();
            injectionBinder.Bind<BoardAssetUnloader>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<FtueAssetBundleTracker>().To<NullFtueAssetBundleTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnityResourceLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<BytesLoader>().To<ResourceBytesLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleCacheInterface>().To<HeroesAssetBundleCache>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleUtilitiesWrapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleHeap>().ToSingleton().CrossContext();
            // Exactly one path provider is bound, chosen here from SimulateBundles; changing the
            // preference later does not change the binding.
            if (AssetBundlePrefs.SimulateBundles)
            {
                injectionBinder.Bind<AssetPathProviderInterface>().To<AssetDatabasePathProvider>().ToSingleton().CrossContext();
            }
            else
            {
                injectionBinder.Bind<AssetPathProviderInterface>().To<AssetBundlePathProvider>().ToSingleton().CrossContext();
            }
            injectionBinder.Bind<ManifestVersion>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleInfoProvider>().To<UnityAssetBundleInfoProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<StartAssetBundleDownloadProcessSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ManifestDownloadStartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ManifestDownloadCompleteSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ManifestDownloadErrorSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloadBeginSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloadCompleteSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloadFailedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloadDebugInfoSignal>().ToSingleton().CrossContext();
            // Bound without ToSingleton, so the injector builds a new decider for each injection
            // instead of sharing one.
            injectionBinder.Bind<AssetBundleEnvironmentHandlerDecider>().To<AssetBundleEnvironmentHandlerDecider>().CrossContext();
            injectionBinder.Bind<SignalMemorial>().ToSingleton().CrossContext();
            injectionBinder.Bind<AllAssetBundleDownloadsFinishedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<StreamingAssetsUriCreator>().To<StreamingAssetsUriCreator>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloadManagerConfigurationProviderInterface>().
                To<GatsAssetBundleDownloadManagerConfigurationProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerPrefsInterface>().To<UnityPlayerPrefs>().ToSingleton().CrossContext();
            injectionBinder.Bind<AssetBundleDownloader>().ToSingleton().CrossContext();
            BindBackgroundDownloader(injectionBinder);
            // ManifestUpdater and AssetPathsManifestLoader are not singletons, so each consumer
            // gets its own instance, and listeners on one updater's CompleteSignal hear only that
            // instance's requests.
            injectionBinder.Bind<ManifestUpdater>().CrossContext();
            injectionBinder.Bind<AssetPathsManifestLoader>().CrossContext();
        }

        private static void BindBackgroundDownloader(IInjectionBinder injectionBinder)
        {
            // The implementation is picked when bindings are made, so the background-download
            // check runs once per BindInjections call, not once per injection.
            IInjectionBinding injectionBinding = injectionBinder.Bind<BackgroundDownloader>();
            bool isBackgroundDownloadCheckerEnabled = BackgroundDownloadChecker.IsBackgroundDownloadingEnabled();
            if (isBackgroundDownloadCheckerEnabled)
            {
                injectionBinding.To<BackgroundDownloadMonster>();
            }
            else
            {
                injectionBinding.To<NullBackgroundDownloader>();
            }
            // ToSingleton and CrossContext come after To, so they apply to whichever
            // implementation was chosen above.
            injectionBinding.ToSingleton().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            // InSequence runs the bound commands one after another, in the order of the To calls;
            // a command that retains itself holds back the next one until it releases.
            ICommandBinding downloadFlowCommand = commandBinder.Bind<StartAssetBundleDownloadProcessSignal>()
                                                               .InSequence();
            BindSetupCommands(downloadFlowCommand);
            BindManifestDownloadCommands(downloadFlowCommand);

            // A retry repeats only the manifest chain; the setup commands, such as the progress
            // display and the signal memorial, do not run again.
            ICommandBinding retryManifestDownloadFlowCommand = commandBinder.Bind<RetryManifestDownloadSignal>()
                                                                            .InSequence();
            BindManifestDownloadCommands(retryManifestDownloadFlowCommand);

            // The manifest chain ends by dispatching ManifestDownloadCompleteSignal, which starts
            // this sequence, so both a first run and a retry continue into the FTUE group
            // download.
            ICommandBinding downloadCompleteCommand = commandBinder.Bind<ManifestDownloadCompleteSignal>()
                                                                   .InSequence();
            downloadCompleteCommand.To<DownloadFtueGroupCommand>()
                                   .To<DispatchSignalCommand<AssetBundleDownloadCompleteSignal>>();
        }

        private void BindSetupCommands(ICommandBinding binding)
        {
            binding.To<InitializeCopernicusAssetBundleDownloadTrackerCommand>().
                    To<HideNetworkRequestSpinnerCommand>().To<ShowAssetBundleDownloadProgressCommand>().
                    To<CreateSignalMemorialCommand>();
        }

        private void BindManifestDownloadCommands(ICommandBinding binding)
        {
            // This chain is shared by the start and retry sequences, so adding a step here changes
            // both flows.
            binding.To<LoadAssetBundleVersionMapCommand>().
                    To<CheckForManifestUpdatesCommand>().To<ReportAssetVersionToCrashlyticsCommand>().
                    To<LoadAssetPathsManifestCommand>().To<DispatchSignalCommand<ManifestDownloadCompleteSignal>>();
        }


    }

    /// <summary>
    /// The generic argument of each signal is the payload its listeners receive, for example error
    /// details on failure and a bool for debug info.
    /// </summary>
    public class RetryManifestDownloadSignal : Signal { }
    public class AssetBundleDownloadBeginSignal : Signal<AssetBundleDownloadBeginArgs> { }
    public class AssetBundleDownloadCompleteSignal : Signal { }
    public class AssetBundleDownloadFailedSignal : Signal<AssetBundleDownloadErrorEventArgs> { }
    public class AssetBundleDownloadDebugInfoSignal : Signal<bool> { }
}
