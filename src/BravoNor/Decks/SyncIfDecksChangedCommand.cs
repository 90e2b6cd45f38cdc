/*
 * Asks the sync coordinator for a LOCAL-level deck collection sync and then runs it; at LOCAL,
 * SyncDecksCommand contacts the server only when a batch file or deltas are pending.
 */
using BravoNor.Engine.Utilities;
using strange.extensions.command.impl;
using BravoNor;
using BravoNor.Engine;
using BravoNor.LocalDataStore;

namespace BravoNor.Decks
{
    public class SyncIfDecksChangedSignal : strange.extensions.signal.impl.Signal
    {
    }

    public class SyncIfDecksChangedCommand : Command
    {
        [Inject]
        public ISyncCoordinator SyncCoordinator { private get; set; }

        public override void Execute()
        {
            SyncCoordinator.RequestSyncLevel(SyncDataType.PLAYER_DECK_COLLECTION, SyncLevelRequired.LOCAL);
            SyncCoordinator.SyncData();
        }
    }
}
