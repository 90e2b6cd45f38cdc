/*
 * Prepares a daily battle game from a cycle id and a battle index, then signals that a node is
 * ready to play. It marks the match as a PvE daily battle. It records in the snapshot model the
 * cycle, the index, whether the battle was already complete and the cycle's win count. It looks up
 * the battle's node and the faction of that node's hero. It fills the game config with the node,
 * the local identity, the hero, the deck, the faction and the AI strategy.
 * NodeSelectedForPlaySignal is dispatched only after all of this, so listeners receive a fully set
 * up config.
 */
using JetBrains.Annotations;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.DailyBattle;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;
using BravoNor.PVE;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.DailyBattle
{
    /// <summary>
    /// Payload of StartDailyBattleNodeSignal.
    /// </summary>
    public class StartDailyBattleCommandParams
    {
        public string CycleId;
        public int BattleIndex;
    }

    public class StartDailyBattleNodeSignal : Signal<StartDailyBattleCommandParams> { }

    public class StartDailyBattleNodeCommand : Command
    {
        [Inject]
        public StartDailyBattleCommandParams Params { private get; set; }

        [Inject]
        public NodeDataService NodeDataService { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public AuthedIdentityProvider IdentityProvider { private get; set; }

        [Inject]
        public NodeSelectedForPlaySignal NodeSelectedForPlaySignal { private get; set; }

        [Inject]
        public SelectedDeckPersister SelectedDeckPersister { private get; set; }

        [Inject]
        public BravoNor.MatchType MatchType { private get; set; }

        [Inject]
        public DailyBattleUtility DailyBattleUtility { private get; set; }

        [Inject]
        public DailyBattleSnapshotModel DailyBattleSnapshotModel { private get; set; }

        [Inject]
        public DailyBattleProgressUtility DailyBattleProgressUtility { private get; set; }

        [Inject]
        public GameConfigPlayerSelectionDataSetter PlayerSelectionDataSetter { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        public override void Execute()
        {
            MatchType.SetToPveMatch(PveMode.DailyBattle);

            DailyBattleSnapshotModel.CycleId = Params.CycleId;
            DailyBattleSnapshotModel.BattleIndex = Params.BattleIndex;
            // Read before play starts, so it reflects progress from before this attempt.
            DailyBattleSnapshotModel.ReplayingBattle 
                = DailyBattleProgressUtility.IsBattleComplete(Params.CycleId, Params.BattleIndex);
            DailyBattleSnapshotModel.CycleWinsAtStart = DailyBattleProgressUtility.GetCompletedBattleCountInCycle(Params.CycleId);

            var battleConfig = DailyBattleUtility.FindBattleConfig(Params.CycleId, Params.BattleIndex);
            var nodeId = battleConfig.NodeId;
            // The node is built here rather than taken from a progression path; only the node id
            // comes from the battle config.
            var node = new ProgressionNode(string.Empty, -2, nodeId, 0, false);
            var nodeData = NodeDataService.GetNode(nodeId);

            var heroConfig = HeroDataService.GetHero(nodeData.PlayerConfig.HeroId);
            FactionType playerFaction = heroConfig.Faction;

            // The default deck is chosen by the faction of the player hero configured on the node.
            SelectedDeckPersister.SelectDefaultDeck(playerFaction);
            GameConfig.ProgressionNode = node;
            GameConfig.PlayerSelectionData.PlayerId = IdentityProvider.GetIdentity();
            PlayerSelectionDataSetter.SetLocalPlayerHeroAndDeckForPveGame(nodeData);
            GameConfig.PlayerSelectionData.Faction = playerFaction;
            // Computed from GameConfig as the last step, after the node and the player selection
            // are filled in.
            GameConfig.LocalPlayerAIStrategy = AiBooleanToEnumStrategyConverter.ConvertAiBooleanToEnum(GameConfig);

            NodeSelectedForPlaySignal.Dispatch();
        }
    }
}
