/*
 * Creates debug menu nodes that change or log each player's super block table when clicked. The
 * always and disabled nodes replace both players' tables with a single-entry table, the reset node
 * restores the tables from the current node configuration, and the log node writes both tables to
 * the GAME channel. Player entities and their SuperBlocker components are looked up through
 * EntityModel at click time, so the nodes act on whatever match state exists then. The injected
 * properties must be filled before any node is clicked.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;
using System.Text;

namespace BravoNor.Utilities
{
    public partial class SuperBlockCheatNodeCreator
    {
        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber NodeGrabber { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public DebugEntryNode CreateAlwaysBlockCheatEntry()
        {
            // Each call returns a new node; the listener is the only behaviour it carries.
            var node = new NotifierDebugEntryNode();
            node.Clicked.AddListener(() =>
            {
                // Both players get the same table, built from 100 and 100 here and from 100 and 0
                // in the disabled entry.
                SetSuperBlockRates(GameModel.LocalPlayerId, 100);
                SetSuperBlockRates(GameModel.OpponentPlayerId, 100);
            });
            return node;
        }

        public DebugEntryNode CreateDisableBlockCheatEntry()
        {
            var node = new NotifierDebugEntryNode();
            node.Clicked.AddListener(() =>
            {
                SetSuperBlockRates(GameModel.LocalPlayerId, 0);
                SetSuperBlockRates(GameModel.OpponentPlayerId, 0);
            });
            return node;
        }

        public DebugEntryNode CreateResetBlockCheatEntry()
        {
            var node = new NotifierDebugEntryNode();
            node.Clicked.AddListener(ResetSuperBlockRates);
            return node;
        }

        public DebugEntryNode CreateOutputBlockTableEntry()
        {
            var node = new NotifierDebugEntryNode();
            node.Clicked.AddListener(OutputSuperBlockRates);
            return node;
        }

        private void SetSuperBlockRates(int playerId, int chargeAmount)
        {
            // A -1 player id is skipped, leaving that side's table unchanged.
            if(playerId == -1)
            {
                return;
            }

            var player = EntityModel.GetEntityById(playerId);
            var superBlockTable = new SuperBlockTable();
            // The new table holds just this one entry and replaces the whole existing table rather
            // than adding to it.
            superBlockTable.AddEntry(100, chargeAmount);
            player.GetComponent<SuperBlocker>().SuperBlockTable = superBlockTable;
        }

        private void ResetSuperBlockRates()
        {
            // Restores the tables the current node configuration sets for each side.
            var nodeConfig = NodeGrabber.GrabCurrentConfig();
            var player = EntityModel.GetEntityById(GameModel.LocalPlayerId);
            var opponent = EntityModel.GetEntityById(GameModel.OpponentPlayerId);
            player.GetComponent<SuperBlocker>().SuperBlockTable = nodeConfig.PlayerConfig.Parameters.SuperBlockTable;
            opponent.GetComponent<SuperBlocker>().SuperBlockTable = nodeConfig.OpponentConfig.Parameters.SuperBlockTable;
        }

        /// <summary>
        /// Logs both players' current tables, one under the other.
        /// </summary>
        private void OutputSuperBlockRates()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Player");
            WriteSuperBlockTable(EntityModel.GetEntityById(GameModel.LocalPlayerId).GetComponent<SuperBlocker>().SuperBlockTable, stringBuilder);
            stringBuilder.AppendLine("Opponent");
            WriteSuperBlockTable(EntityModel.GetEntityById(GameModel.OpponentPlayerId).GetComponent<SuperBlocker>().SuperBlockTable, stringBuilder);
            ChannelLogger.LogDebug("GAME", stringBuilder.ToString());
        }

        private void WriteSuperBlockTable(SuperBlockTable superBlockTable, StringBuilder stringBuilder)
        {
            // Output: a header line, then one line per entry with charge amount and weight
            // separated by tabs; an empty table prints the header only.
            stringBuilder.AppendLine($"Block Amount\tWeight");
            for (int i = 0; i < superBlockTable.TableEntries.Count; i++)
            {
                var entry = superBlockTable.TableEntries[i];
                stringBuilder.AppendLine($"{entry.ChargeAmount}\t\t{entry.RngWeight}");
            }
        }
    }
}
