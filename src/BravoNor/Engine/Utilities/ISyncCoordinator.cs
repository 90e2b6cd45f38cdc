using System;

namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// Areas of data that are synced with the server.
    /// </summary>
    public enum SyncDataType
    {
        PlayerInventory,
        User,
        Quests,
        PvP,
        Decks,
        PurchaseHistory,

        // Names the callers use for the same areas.
        Inventory = PlayerInventory,
        INVENTORY = PlayerInventory,
        PLAYER_WALLET = PlayerInventory,
        PackOpening = PlayerInventory,
        AllPlayerData = PlayerInventory,
        ServerData = PlayerInventory,
        USER_DYNAMIC_TAGS = User,
        Identity = User,
        Progression = User,
        ProgressionData = User,
        QUESTS = Quests,
        SyncLevelHighInclusive = Quests,
        PLAYER_DECK_COLLECTION = Decks,
        Milestones = PurchaseHistory
    }

    /// <summary>
    /// Levels rise from None to MustSucceed; the comments beside each entry give the rule for each
    /// level.
    /// </summary>
    public enum SyncLevelRequired
    {
        None, // Don't sync up-to-date
        IfDelta, // Only send update if Engine has dirty bit set; send delta update
        AlwaysTry, // Always try to send update regardless of the dirty bit; Send a "snapshot" if any delta updates fail
        MustSucceed, // ALWAYS send update regardless of the dirty bit; Send a "snapshot" if any more delta updates fail

        // Names the callers use for the same levels.
        LOCAL = IfDelta,
        IfReconciliationRequired = IfDelta,
        Pending = IfDelta,
        ASYNC_OPTIONAL = AlwaysTry,
        AFTER_CURRENT_REQUEST = AlwaysTry,
        Always = AlwaysTry,
        Basic = AlwaysTry,
        Foreground = AlwaysTry,
        FullSync = AlwaysTry,
        Gameplay = AlwaysTry,
        Low = AlwaysTry,
        Normal = AlwaysTry,
        RequireAttempt = AlwaysTry,
        RESYNC_LOOP = AlwaysTry,
        Server = AlwaysTry,
        PLAYER_INTERACTABLE = MustSucceed,
        CRITICAL = MustSucceed,
        ForceImmediate = MustSucceed,
        SyncNow = MustSucceed
    }

    /// <summary>
    /// NotTried is the first value and therefore the default.
    /// </summary>
    public enum SyncStatus
    {
        NotTried,
        InProgress,
        Failed,
        Succeeded,
        Success = Succeeded
    }

    /// <summary>
    /// A sync level is requested for each data type, and SyncData then performs the sync. The
    /// callback for a request is optional; actions added with AddSyncCompleteAction receive the
    /// results of every completed sync.
    /// </summary>
    public interface ISyncCoordinator
    {
        // Endpoints for sync message handling (net specific operation)

        SyncDataType[] AllSyncDataTypes { get; }

        /// <summary>
        /// syncCompletionCallback may be null, which is its default.
        /// </summary>
        void RequestSyncLevel(SyncDataType dataType, SyncLevelRequired syncLevel, Action<ServerSyncResults> syncCompletionCallback = null);
        /// <summary>
        /// Performs the syncs that have been requested.
        /// </summary>
        void SyncData();

        // Dev Endpoint
        void AddSyncCompleteAction(Action<ServerSyncResults> callback);
        /// <summary>
        /// Removes a callback that was added with AddSyncCompleteAction.
        /// </summary>
        void RemoveSyncCompleteAction(Action<ServerSyncResults> callback);
    }
}
