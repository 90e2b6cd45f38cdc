/*
 * Declares the quest signal types; each generic argument list is the payload a dispatch carries,
 * so a listener's Action must take the same types. Both quest mediators listen to
 * NewQuestAvailableSignal.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class CheckQuestCompletionSignal : Signal<string, bool> {}
    public class RecordQuestProgressSignal : Signal<QuestEventConfig, int> {}
    public class DoGameOverQuestRollupFlowSignal : Signal {}
    public class QuestProgressedSignal : Signal<string, bool>{}
    /// <summary>
    /// Carries the new quest's id; the summary skips hero quests, and the menu puts the quest in
    /// its first empty slot.
    /// </summary>
    public class NewQuestAvailableSignal : Signal<string>{}
    public class TurnInPendingQuestsSignal : Signal{}
    public class SyncQuestProgressSignal : Signal<SyncRequest>{}
    public class SyncQuestsSignal : Signal<SyncRequest>{}
    public class DebugResetQuestsSignal : Signal{}
    public class DebugResetHeroQuestsSignal : Signal{}
    /// <summary>
    /// Pairs a hero with a quest for DebugGrantHeroQuestSignal.
    /// </summary>
    public struct HeroQuestInfo
    {
        public string HeroId { get; set; }
        public string QuestId { get; set; }
    }
    public class DebugGrantHeroQuestSignal : Signal<HeroQuestInfo>{}
    public class DebugSetQuestLinearProgressionSignal : Signal<int>{}
    public class CheatCompleteQuestSignal : Signal<string>{}
    /// <summary>
    /// Dispatched after a menu panel saves its quest as received.
    /// </summary>
    public class QuestAvailabilityUpdatedSignal : Signal{}
    public class GetActiveQuestsCompletedSignal : Signal{}
}
