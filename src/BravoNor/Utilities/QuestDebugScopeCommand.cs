/*
 * Builds the quest section of the debug menu. QuestDebugScopeCommand retains itself, listens for
 * the builder's QuestFileLoadedSignal and asks QuestDebugEntrySetBuilder to fill a fresh entry
 * set. The builder adds tag, popup, progress, active quest, feature unlock and hero chain entries
 * at once, then starts loading the data asset manifest. On success or failure it adds random-quest
 * entries or an error entry, raises QuestFileLoadedSignal and drops its loader listeners, after
 * which the command dispatches the entries and releases itself.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.Common;
using BravoNor.Identity;
using BravoNor.Quests;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using System.IO;
using BravoNor.Engine.Data;
using BravoNor.Progression;
using strange.extensions.injector.api;
using System.Linq;
using System;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Inventory;
using LabelProvider = BravoNor.Utilities.LabelProvider;

namespace BravoNor.Utilities
{
	public class QuestDebugScopeCommand : HeroesCommand
	{
        [Inject]
        public AddDebugEntriesSignal AddSignal { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public QuestDebugEntrySetBuilder RelevantSetBuilder { private get; set; }

        /// <summary>
        /// Shared between Execute, which creates and fills the set, and FireAddSignal, which
        /// publishes it once the manifest step has finished.
        /// </summary>
        protected DebugMenuEntrySet Entries;

		public override void Execute()
        {
            // Retain keeps the command alive after Execute returns, because the entries are
            // dispatched later from FireAddSignal, which calls Release.
            Retain();
            Entries = new DebugMenuEntrySet();
            // Subscribed before AddEntries because the loader's callbacks may run during LoadFile,
            // and the dispatch would otherwise be missed.
            RelevantSetBuilder.QuestFileLoadedSignal.AddListener( FireAddSignal );

            // An exception thrown while building entries is caught and logged as a warning, so it
            // does not escape Execute.
            try
            {
                RelevantSetBuilder.AddEntries(Entries);
            }
            catch ( Exception e )
            {
                ChannelLogger.LogWarning( "COMMANDS", string.Format("Exception while building quest debug menu entries: {0}", e) );
            }
        }

        private void FireAddSignal()
        {   
            // Unsubscribes first, so later dispatches of the same signal, such as from another
            // menu build, no longer reach this command once it is released.
            RelevantSetBuilder.QuestFileLoadedSignal
                              .RemoveListener( FireAddSignal );

            AddSignal.Dispatch( Entries.GetEntries() );

            Release();
        }
	}

    /// <summary>
    /// QuestFileLoadedSignal tells callers when the asynchronous manifest part of AddEntries has
    /// finished, whether the load succeeded or failed.
    /// </summary>
    public class QuestDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        public Signal QuestFileLoadedSignal = new Signal();
        
        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public DebugResetQuestsSignal DebugResetQuestsSignal { private get; set; }

        [Inject]
        public DebugResetHeroQuestsSignal DebugResetHeroQuestsSignal { private get; set; }

        [Inject]
        public DebugGrantHeroQuestSignal DebugGrantHeroQuestSignal { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public DebugSetQuestLinearProgressionSignal DebugSetQuestProgressSignal { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }
        
        [Inject]
        public CheatCompleteQuestSignal CheatCompleteQuestSignal { private get; set; }

        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public TextFileLoader TextFileLoader { private get; set; }

        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public QueueQuestPopupsFromCondensedQuestRecordHistorySignal QueueQuestPopupsFromCondensedQuestRecordHistorySignal { private get; set; }

        [Inject]
        public ShowQuestPopupsFromQueueSignal ShowQuestPopupsFromQueueSignal { private get; set; }

        [Inject]
        public ClearQuestRecordHistorySignal ClearQuestRecordHistorySignal { private get; set; }

        [Inject]
        public ShowGenericMessageBoxSignal ShowGenericMessageBoxSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public IHeroQuestChainDataService HeroQuestChainDataService { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { get; set; }

        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }

        [Inject]
        public Engine.Utilities.ISyncCoordinator DataSyncer { private get; set; }

        [Inject]
        public ShowQuestScreenSignal ShowQuestScreenSignal { private get; set; }

        /// <summary>
        /// Kept from AddEntries so that the manifest handlers, which run later, add their entries
        /// to the same set.
        /// </summary>
        private DebugMenuEntrySet TargetSet;

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            // Without a loaded user, no entries are added and the manifest load is not started.
            if ( !UserService.IsUserLoaded() )
            {
                return;
            }

            TargetSet = entrySet;

            // Each int entry starts at the current tag value. Its callback receives the edited
            // value and writes it back through UnsafeSetTagValue, which also saves the user.
            entrySet.AddIntDataEntry( "Quests/Plant Games", UserService.GetTagValue( UserTag.PvEGamesCompletedAsPlants ),
                updatedValue =>
                {
                    UnsafeSetTagValue( UserTag.PvEGamesCompletedAsPlants, updatedValue );
                } );

            entrySet.AddIntDataEntry( "Quests/Zombie Games", UserService.GetTagValue( UserTag.PvEGamesCompletedAsZombies ),
                updatedValue =>
                {
                    UnsafeSetTagValue( UserTag.PvEGamesCompletedAsZombies, updatedValue );
                } );

            entrySet.AddActionEntry("Quests/Show Popup Queue",() =>
            {
                ShowAndClearQuestPopupQueue(clearQueue: true);
            });

            entrySet.AddActionEntry("Quests/Show Popup Queue DONT CLEAR",() =>
            {
                ShowAndClearQuestPopupQueue(clearQueue: false);
            });

            entrySet.AddActionEntry("Quests/Clear Progress", DebugResetQuestsSignal.Dispatch);
            entrySet.AddActionEntry("Quests/Reset Hero Quests", DebugResetHeroQuestsSignal.Dispatch);

            int currentLinearProgress = QuestProgressUtils.GetLinearQuestProgress();
            var setProgress = new QuestProgressionDebugEntryNode(23);
            // The node's signal has two listeners. One forwards the chosen progress to
            // DebugSetQuestProgressSignal, and the other relabels the node with that value so the
            // menu shows what was last set.
            setProgress.SetProgressionSignal.AddListener( DebugSetQuestProgressSignal.Dispatch );
            setProgress.SetProgressionSignal.AddListener( (progressMade) =>
                {
                    setProgress.Label = new LabelProvider( () => { return "Set Progress (" + progressMade + ")"; } );
                } );
            // The entry's text uses the progress read when the menu was built; only the node's own
            // label changes after a set.
            entrySet.AddEntry( "Quests/SetLinearQuestProgress", "Set Linear Progress ("+currentLinearProgress+")", setProgress);

            var quests = QuestProvider.GetActiveQuests();
            // Each active quest gets a complete action and a progress editor. The foreach variable
            // is fresh on each iteration, so every lambda captures its own quest.
            foreach (var quest in quests)
            {
                entrySet.AddActionEntry($"Quests/{quest}/Complete", () =>
                {
                    CheatCompleteQuestSignal.Dispatch( quest );
                });

                entrySet.AddIntDataEntry($"Quests/{quest}/Set Progress", QuestProgressUtils.GetTotalQuestProgress( quest ),
                    newValue =>
                    {
                        SetQuestProgress(quest, newValue);
                    } );
            }

            var questFUs = FeatureUnlockUtils.GetAllNotUnlockedFeatureUnlockQuests();
            foreach (var questFu in questFUs)
            {
                entrySet.AddActionEntry($"Quests/FU Queue/{questFu}", () =>
                {
                    QuestProvider.DebugCheatQueueFeatureUnlockQuest( questFu );
                });
            }

            var inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var heroCount = inventory.Heroes;
            // One grant action is added per quest chain of each hero in the local inventory. The
            // HeroQuestInfo is built here and reused on every tap of that entry.
            foreach (string heroId in heroCount.Keys)
            {
                var chainQuests = HeroQuestChainDataService.GetDataForHero(heroId);
                foreach( QuestChainJson chain in chainQuests)
                {
                    var heroConfig = new HeroQuestInfo{HeroId = heroId, QuestId = chain.Id};
                    entrySet.AddActionEntry(string.Format("Quests/Heroes - {0}/Grant {1}", heroId, chain.Id), () =>
                    {
                        DebugGrantHeroQuestSignal.Dispatch(heroConfig);
                    });
                }
            }

            entrySet.AddActionEntry( "Quests/Complete All FUQ", CompleteAllFuq );

            entrySet.AddActionEntry( "Quests/Set Timer 1m", SetQuestTimerTo1Minute );
            entrySet.AddActionEntry( "Quests/Enable Refresh", QuestProvider.DebugCheatEnableRefresh );

            entrySet.AddActionEntry( "Quests/ Show Quests", ShowQuestScreenSignal.Dispatch );
            entrySet.AddActionEntry( "Quests/ Sync Quests", SyncQuests );

            string dataAssetManifestLocation = FilePaths.GetDataAssetManifestPath();

            // Handlers are attached before LoadFile so a result reported straight away is not
            // lost. Both handlers remove them again after one result.
            TextFileLoader.GetSuccessSignal()
                          .AddListener( HandleListLoaded );
            TextFileLoader.GetFailureSignal()
                          .AddListener( HandleListFailed );

            ChannelLogger.LogVerbose( "QUESTS", "Attempting to load file " + dataAssetManifestLocation );
            TextFileLoader.LoadFile( dataAssetManifestLocation );
        }

        private void SyncQuests()
        {
            // The quest sync level is requested before SyncData, so this sync covers quests at
            // critical level.
            DataSyncer.RequestSyncLevel(
                Engine.Utilities.SyncDataType.QUESTS,
                Engine.Utilities.SyncLevelRequired.CRITICAL
            );

            DataSyncer.SyncData(); 
        }

        private void SetQuestTimerTo1Minute()
        {
            // Only the error callback is handled. On failure, a message box shows the error
            // detail, and its button pops that screen.
            QuestProvider.DebugCheatSetNextAvailableMinutes(1, errorResponse =>
            {
                GenericMessageBoxParameters courierParams = new GenericMessageBoxParameters
                {
                    ShowBackground = false,
                    MessageText = "Cheat FAILED\n\nResult: "+errorResponse.ErrorDetail,
                    ButtonText = "Bummer",
                    OnButtonTapped = () => { ScreenLoader.PopScreen(); }
                };

                ShowGenericMessageBoxSignal.Dispatch(courierParams);
            });
        }

        private void ShowAndClearQuestPopupQueue(bool clearQueue)
        {
            // Hero and non-hero quest popups are both queued from the record history and shown
            // with an empty completion callback; only after that is the history optionally
            // cleared.
            QueueQuestPopupsFromCondensedQuestRecordHistorySignal.Dispatch(new QueuePopupsFromRecordHistoryParams
            {
                QueueHeroQuests = true,
                QueueNonHeroQuests = true
            });
            ShowQuestPopupsFromQueueSignal.Dispatch(() => { });

            if (clearQueue)
            {
                ClearQuestRecordHistorySignal.Dispatch();
            }
        }

        private void SetQuestProgress(string questId, int newValue)
        {
            int currentValue = QuestProgressUtils.GetTotalQuestProgress( questId );
            // The editor gives an absolute total, but progress is recorded as a change. With a
            // total of 4 and an entered 10, a delta of 6 is dispatched once for each of the
            // quest's events; a lower value gives a negative delta.
            int delta = newValue - currentValue;

            QuestConfig questConfig = QuestDataService.GetQuest( questId );

            foreach ( QuestEventConfig questEvent in questConfig.QuestEvents )
            {
                RecordQuestProgressSignal.Dispatch( questEvent, delta );
            }
        }

        private void CompleteAllFuq()
        {
            var quests = FeatureUnlockUtils.GetAllNotUnlockedFeatureUnlockQuests();
            // Each feature unlock quest that is not yet unlocked is queued and then completed, in
            // that order. Popups are shown once, after the loop.
            foreach (var quest in quests)
            {
                QuestProvider.DebugCheatQueueFeatureUnlockQuest( quest );
                CheatCompleteQuestSignal.Dispatch( quest );
            }

            ShowQuestPopupsFromQueueSignal.Dispatch( () => { } );
        }

        private void UnsafeSetTagValue(UserTag userTag, int value)
        {
            int currentTagValue = UserService.GetTagValue( userTag );
            // Tag is called with the difference, not the target: a current value of 5 and an
            // entered 8 give a delta of 3. The user is saved right after.
            int delta = value - currentTagValue;
            UserService.Tag( userTag, delta );
            UserService.Save();
        }
        
        private void HandleListLoaded()
        {
            string data = TextFileLoader.GetText();
            // The manifest is read as a JSON list of strings. If it is not one, the cast gives
            // null and no random-quest entries are added, but the signal still fires.
            var foundList = JsonSerializer.Deserialize( typeof (List<string>), data ) as List<string>;
            if (foundList != null)
            {
                // Only entries starting with R_ count. The extension is stripped for the title, so
                // an entry R_X.json gets the title R_X, which is also the id given to
                // DebugCheatAssignQuest.
                var randomQuestSkus = foundList.Where( str => str.StartsWith("R_") );
                foreach( string sku in randomQuestSkus )
                {
                    string title = Path.GetFileNameWithoutExtension( sku );
                    TargetSet.AddActionEntry(string.Format("Quests/Assign Random/{0}",title), () =>
                    {
                        QuestProvider.DebugCheatAssignQuest( title );
                    });
                }
            }

            // QuestFileLoadedSignal is raised before the loader listeners are removed, on both the
            // success path and the failure path, so waiting callers hear of either result.
            QuestFileLoadedSignal.Dispatch();
            RemoveListeners();
        }

        private void HandleListFailed(string message)
        {
            ChannelLogger.LogVerbose( "QUESTS", "Could not load DataAssetManifest: " + message );
            // On failure, an info entry carrying the message takes the place of the random-quest
            // entries.
            TargetSet.AddInfoEntry( "Quests/Assign Random/Error", "Could not load DataAssetManifest: " + message );
            ChannelLogger.LogError( "RESOURCE_LOADING", "Could not load DataAssetManifest: "+ message );
            QuestFileLoadedSignal.Dispatch();
            RemoveListeners();
        }

        /// <summary>
        /// Detaching both handlers keeps the shared loader from calling this builder again and
        /// stops handlers piling up across repeated AddEntries calls.
        /// </summary>
        private void RemoveListeners()
        {
            TextFileLoader.GetSuccessSignal()
                          .RemoveListener( HandleListLoaded );
            TextFileLoader.GetFailureSignal()
                          .RemoveListener( HandleListFailed );
        }
    }
}
