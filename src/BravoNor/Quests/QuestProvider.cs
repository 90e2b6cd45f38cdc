/*
 * Loads and syncs available quests, refreshes single quests, and turns in pending ones. It also
 * reports the active quests and their rewards, exposes refresh, request and error flags, and
 * offers debug cheats for assigning quests and setting timing.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public interface QuestProvider
    {
        bool IsRefreshing { get; }
        bool IsRequesting { get; }
        bool RecentError { get; }
        
        void LoadAvailableQuestsAndSync( SyncRequest syncRequest );
        void RefreshQuest( string questId );
        void HaltScheduledResync();
        
        List<string> GetActiveQuests();
        QuestReward GetQuestReward( string questId );
        bool CanRefresh( string questId );
        
        bool TurnInPendingQuests();
        
        void DebugCheatQueueFeatureUnlockQuest( string questId );
        void DebugCheatAssignQuest( string questId );
        /// <summary>
        /// Failures reach the caller through the given callback, which takes a
        /// ServerErrorResponseDto.
        /// </summary>
        void DebugCheatSetNextAvailableMinutes( int minutesTillNext,
            System.Action<ServerErrorResponseDto> onErrorAction );
        void DebugCheatEnableRefresh();
    }
}
