/*
 * Defines the full command sequence run when AppStartSignal is dispatched, plus helper groups that
 * the minimal and test start binders reuse. BindStartSequence appends commands in order and
 * chooses some by platform defines and asset bundle preferences. One binding cannot wait on
 * another, so SplitCommandChain ends the current chain with a completion handler that dispatches a
 * fresh one-shot signal. Later commands are bound to that signal, so startup runs as a chain of
 * stages. Stages marked InSequence run their commands one after another; the others keep the
 * binding's default mode.
 */
using strange.extensions.command.api;
using strange.extensions.signal.impl;
using BravoNor.AgeGate;
using BravoNor.AutomationServer;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.CopernicusEvents;
using BravoNor.Crashlytics;
using BravoNor.DailyBattle;
using BravoNor.Decks;
using BravoNor.Draper;
using BravoNor.Game;
using BravoNor.GameCenter;
using BravoNor.Google;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.LocalNotifications;
using BravoNor.Network;
using BravoNor.NetworkRequest;
using BravoNor.Origin;
using BravoNor.PC;
using BravoNor.Purchasing;
using BravoNor.Progression;
using BravoNor.PushNotifications;
using BravoNor.Quests;
using BravoNor.Social;
using BravoNor.SplashScreen;
using BravoNor.Store;
using BravoNor.Swrve;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.Application
{
  public static class AppStartBinder
  {
    /// <summary>
    /// Adds the asset bundle interpreter when bundles are simulated or downloads are enabled. It is
    /// skipped only when simulation is off and downloads are disabled. The Unity resource loader
    /// interpreter is always appended after it.
    /// </summary>
    public static void BindResourceLoaderInitCommands(ICommandBinding binding)
    {
      if (AssetBundlePrefs.SimulateBundles || !AssetBundlePrefs.DisableAssetBundleDownload)
      {
        binding.To<AddAssetBundleInterpreterCommand>();
      }

      binding.To<AddUnityResourceLoaderInterpreterCommand>(); // Required by GameEntry
    }

    /// <summary>
    /// The two checks are independent. Simulated bundles add the editor bootstrap manifest step,
    /// and enabled downloads add deletion of the old table of contents, streaming-assets bootstrap
    /// preparation and manifest loading, in that order. Both groups can apply at once, and neither
    /// applies when simulation is off and downloads are disabled.
    /// </summary>
    public static void BindBootstrapNonsenseCommands(ICommandBinding binding)
    {
      // Related to re-using UnityResourceLoader behavior despite not being in the editor
      if (AssetBundlePrefs.SimulateBundles) // G
      {
        binding.To<EditorSetBootstrapAssetPathsManifestCommand>();        // G
      }

      if (!AssetBundlePrefs.DisableAssetBundleDownload)
      {
        binding.To<DeleteOldBundleTableOfContentsCommand>();          // G
        binding.To<PrepareFromStreamingAssetsBootstrapCommand>();     // G
        binding.To<ExceptionThrowingLoadAssetPathsManifestCommand>(); // G
      }
    }

    private static void BindAppVersionGateCommands(ICommandBinding binding)
    {
      binding.To<EnforceMinimumAppVersionCommand>();
    }

    private static void BindAssetBundleDownloadFlowCommands(ICommandBinding binding)
    {
      // With downloads disabled, only the editor manifest is set. Otherwise, the download start
      // command is followed by a command that waits for it to finish.
      if (AssetBundlePrefs.DisableAssetBundleDownload)
      {
        binding.To<EditorSetAssetPathsManifestCommand>(); 
      }
      else
      {
        binding.To<StartAssetBundleDownloadProcessCommand>()  // G
               .To<WaitForAssetBundleDownloadCompleteCommand>();  // G
      }
    }

    private static void BindLoadCardDataCommands(ICommandBinding binding)
    {
      // Pack data, then the pack art map, then all card data.
      binding.To<LoadPackDataCommand>()        
             .To<LoadPackArtMapCommand>()
             .To<LoadAllCardDataCommand>();
    }

    private static void BindGameCenterToAgeGateFlowCommands(ICommandBinding binding)
    {
      // Game Center path: authentication, then identity conflict handling, then the age refresh.
      binding.To<StartGameCenterAuthenticationCommand>()
             .To<StartGameCenterIdentityConflictCommand>()
             .To<RefreshAgeCommand>();
    }

    private static void BindAgeGateFlowCommands(ICommandBinding binding)
    {
      // The non-Game Center path replaces both Game Center steps with a silent Google login, and
      // ends with the same age refresh.
      binding.To<AttemptSilentLoginToGoogleCommand>()
             .To<RefreshAgeCommand>();
    }

    public static void BindStartSequence(ICommandBinder binder)
    {
      // The first stage is bound to AppStartSignal; the startBinding variable is then replaced by
      // each split's new binding.
      ICommandBinding startBinding = binder.Bind<AppStartSignal>();

      DefineReader defines = DefineReader.GetInstance();

      /*
       Deadlines:
       =========
       G - Required to boot Game
       F - Required to boot FTUE
       NF - Required to get through an FTUE game
       */

      startBinding.InSequence();

      AddLoggingCommands(startBinding);

      startBinding.To<FirstCommandTimingStepCommand>()
                  .To<InitializeMainThreadActionRouterCommand>()     // Required by assetBundleManager
                  .To<ReportLastUsedAppVersionToCrashlyticsCommand>()
                  .To<MigrateExternalStorageDataCommand>()
                  .To<CopyGatsDefaultLocalFileCommand>()             // Gats
                  .To<InitializeGatsCommand>();                      // Gats

      // IsWindows is called with true in some places and false in others. The Origin commands use
      // the true form, while the connectivity, crash reporting and backend checks use the false
      // form.
      if (defines.IsWindows(true))
      {
        startBinding.To<InitializeNimbleLifeCycleCommand>();
        startBinding.To<InitOriginCommand>();                         // Origin
        startBinding.To<GetOriginSettingsCommand>();                  // Origin
        startBinding.To<GetOriginLocale>();                           // Origin - Cannot be on startup thread
      }

      // Resource loader interpreters are added before the bootstrap manifest commands, both within
      // the first stage.
      BindResourceLoaderInitCommands(startBinding);
      BindBootstrapNonsenseCommands(startBinding);

      startBinding.To<DebugGlobalExceptionHandlerCommand>()
                  .To<RegisterGlobalServerSyncListeners>();

      // Every command bound above must complete before the Gats wait stage starts.
      startBinding = SplitCommandChain(startBinding, binder); // Required for all;

      startBinding.To<WaitForGatsCommand>()
                  .To<InitializeNimbleNexusStatusBroadcasterCommand>()
                  .To<InitCrashLoggerNetworkStatusUpdaterCommand>()
                  .To<LaunchSoundManagerCommand>()
                  .To<InitializeLocalizedFontsCommand>()
                  .To<InitializeLocalizedStringsCommand>();

      startBinding = SplitCommandChain(startBinding, binder);

      // The stage from here to the next split runs in order, so identity setup comes before the
      // crash identity, quest loading and Copernicus-dependent commands, as the inline notes
      // require.
      startBinding.InSequence();
      startBinding.To<SetupResolutionHandlerCommand>();

      if (defines.IsWindows(false))
      {
        startBinding.To<VerifyInternetConnectivityCommand>();
        startBinding.To<PCCrashReportingCommand>();
        startBinding.To<VerifyBackendAvailabilityCommand>();
      }

      if (defines.IsWindows(true))
      {
        startBinding.To<GetOriginProfileCommand>();                    // Origin
        startBinding.To<CheckForOnlineEntitlementCommand>();           // Origin
        startBinding.To<ShowDrateDorUpsellCommand>();                 // Origin
      }

      startBinding.To<BindMultiplayerConfigUrlsCommand>()
                  .To<SelectivelyDisableAndroidFullScreenCommand>()
                  .To<SetupIxlaRiaAndInitiateIdentityCommand>()  // Required to load bundles
                  .To<UpdateIdentityCommand>()                   // Required by other Game requirements
                  .To<SetCrashlyticsIdentityCommand>()
                  .To<LoadLocalQuestProgressCommand>()
                  .To<DraperInitializerCommand>()
                  .To<NimbleTelemetryInitializerCommand>()
                  .To<InitializeCopernicusCommand>()             // Required for UIBehaviorTrackersCommand
                  .To<InitializeFunnelProgressCommand>()         // *requires CopernicusEvents]
                  .To<CompleteGameStartsFunnelEvent>()           // *requires CopernicusEvents
                  .To<SendCopernicusSessionStartFromAppLaunchCommand>()
                  .To<InitializeUIBehaviorTrackersCommand>();    // *requires CopernicusEvents

      // The minimum version gate is bound before the asset bundle download commands in this
      // sequential stage.
      BindAppVersionGateCommands(startBinding);
      BindAssetBundleDownloadFlowCommands(startBinding);

      startBinding.To<UpdateSpkiHashCacheCommand>()                    // Required for network requests
                  .To<InitializeServerClientClockSyncDetectorCommand>();// NetthreadUtility

      startBinding.To<InitializePlayerDataCommand>() // G
                  .To<UpdateLastSessionStartCommand>()
                  .To<CopyFtueStreamingAudioCommand>()
                  .To<CopyPostFtueStreamingAudioCommand>()
                  .To<InitializeLocalizedStringsCommand>() // Needed for UI in PreGameLoading
                  .To<LoadInitialSoundBanksCommand>()
                  .To<LoadProgressionDataCommand>() // Needed for UIBehaviorTrackers
                  .To<LoadQuestSettingsCommand>() // Needed for UIBehaviorTrackers
                  .To<LoadQuestAchievementMappingCommand>();// Needed for UIBehaviorTrackers

      // Memory monitoring is added only when cheats are enabled.
      if (defines.IsCheatsEnabled())
      {
        startBinding.To<StartMonitoringMemoryCommand>();
      }

      startBinding.To<StartAgeServiceCommand>();

      // Windows gets the Origin age and transaction handler. Other non-editor builds get the
      // Nimble transaction handler, and a non-Windows editor build gets no recovered-transaction
      // handler.
      if (defines.IsWindows(true))
      {
        startBinding.To<GetOriginAgeCommand>();
        startBinding.To<InitializeOriginRecoveredTransactionHandlerCommand>();
      }
      else if (!defines.IsEditor())
      {
        startBinding.To<InitializeNimbleRecoveredTransactionHandlerCommand>();
      }

      // The pack and card data commands here are the same three that BindLoadCardDataCommands
      // appends, written out inline.
      startBinding.To<InitiateSocialComponentsCommand>()
                  .To<LoadPackDataCommand>()
                  .To<LoadPackArtMapCommand>()
                  .To<LoadAllCardDataCommand>() // Required by social login rewards
                  .To<InitializeNewPlayerInventoryCommand>()
                  .To<ConvertCustomDeckListsToPlayerDecksCommand>()
                  .To<InitializeSupersonicCommand>()
                  .To<InitializeSkipDailyBattleRetryTimerAdEventListenerCommand>()
                  .To<InitializeLocalDataLocaleCurrencyUpdaterCommand>();

      startBinding = SplitCommandChain(startBinding, binder); // Keep FTUE Below network

      // This stage has no InSequence call. It holds the Nimble catalog setup and the reads from
      // local data.
      startBinding.To<InitializeNimbleCatalogProviderCommand>()         
                  .To<FetchIdentityReconciliationHistoryFromLocalDataCommand>()
                  .To<FetchFriendsInformationCacheFromLocalDataCommand>()
                  .To<SetInitialVolumesFromLocalDataCommand>()
                  .To<InitFeatureUnlockUtilsCommand>()
                  .To<RefreshNimbleCatalogCommand>();

      startBinding = SplitCommandChain(startBinding, binder);

      // Sequential stage: the age gate flow, chosen by IsIOS(false), runs before the spinner is
      // shown, Swrve is initialized and the background download starts.
      startBinding.InSequence();

      if (defines.IsIOS(false))
      {
        BindGameCenterToAgeGateFlowCommands(startBinding);
      }
      else
      {
        BindAgeGateFlowCommands(startBinding);
      }

      startBinding.To<ShowNetworkRequestSpinnerCommand>()
                  .To<InitSwrveCommand>()
                  .To<StartBackgroundDownloadCommand>();

      startBinding = SplitCommandChain(startBinding, binder);

      // Runs only after the Swrve initialization stage has completed; it creates the top HUD and
      // waits for Swrve.
      startBinding.To<CreateTopHudCommand>()
                  .To<MapDefaultTransitionsCommand>()
                  .To<WaitForSwrveCommand>();

      startBinding = SplitCommandChain(startBinding, binder);

      // The spinner shown two stages earlier is hidden here, after the Swrve wait stage has
      // completed, together with inventory and card data fixups and the service startups.
      startBinding.To<HideNetworkRequestSpinnerCommand>()
                  .To<FixupLocalPlayerInventoryCommand>()
                  .To<FixupNewCardDataCommand>()
                  .To<MigratePveProgressToUserTagsCommand>()
                  .To<ClearBadgeNumberCommand>()
                  .To<StartPushNoteServiceCommand>()
                  .To<PreloadStoreDataForTutorialCommand>()
                  .To<SendCustomNimbleEventsCommand>()
                  .To<LoadDefaultInlineTextTagMappingCommand>()
                  .To<InitializeQuestsCommand>()
                  .To<StartDailyBattleDayChangeDetectorCommand>()
                  .To<CheckForProgressiveRegistrationRecording>();

      startBinding = SplitCommandChain(startBinding, binder);

      // Final sequential stage. The login offer is skipped on Windows, the physics timestep step
      // is added only outside the editor, and hiding the init screen comes last.
      startBinding.InSequence();

      if (!defines.IsWindows(true))
      {
        startBinding.To<OfferInitialLoginCommand>();
      }

      startBinding.To<ApplyQualitySettingsFromPreferences>();

      if (!DefineReader.GetInstance().IsEditor())
      {
        startBinding.To<AdjustFixedTimestepToDisablePhysicsCommand>();
      }

      startBinding.To<HideInitScreenCommand>();
    }

    private static void AddLoggingCommands(ICommandBinding startBinding)
    {
      // Default and history listeners are subscribed before history persistence starts.
      startBinding.To<SubscribeDefaultListenerToLoggingEventsCommand>()
                  .To<SubscribeHistoryListenerToLoggingEventsCommand>()
                  .To<StartPersistingLogHistoryCommand>();
    }

    /// <summary>
    /// Example: stage A's binding gets a completion handler that dispatches a new Signal. That
    /// signal's binding is returned for stage B and marked Once, so it is released after its first
    /// run. Nothing else holds the signal, so only A's completion dispatches it.
    /// </summary>
    private static ICommandBinding SplitCommandChain(ICommandBinding binding, ICommandBinder binder)
    {
      // This is unfortunate, but there doesn't seem to be a way to create a seperate binding
      // and wait for the completion of one before starting it.
      var splitSignal = new Signal();

      binding.OnCompletion(new ExecuteActionCommandBindingCompletionHandler(splitSignal.Dispatch));

      ICommandBinding splitBinding = binder.Bind(splitSignal);
      splitBinding.Once();
      return splitBinding;
    }

    /// <summary>
    /// Shared by the minimal and test binders: the download or editor manifest commands come first,
    /// then the card data loads.
    /// </summary>
    public static void BindGameRequiredAssetPreparationCommands(ICommandBinding binding)
    {
      BindAssetBundleDownloadFlowCommands(binding);
      BindLoadCardDataCommands(binding);
    }
  }
}
