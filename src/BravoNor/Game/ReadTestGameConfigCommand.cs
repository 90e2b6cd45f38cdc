/*
 * Sets up a test match from TestGameConfigData. First it checks that the injected node and deck
 * services are their configurable subtypes, then registers two test decks. It then stores a node
 * under TEST_NODE_ID, built from an explicit node definition when the test data has one and from
 * per-faction parts otherwise. Last, it dispatches the cheats-menu signal. If either service is
 * not configurable, an exception is thrown before any data is set.
 */
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Progression;
using BravoNor.Utilities;
using System;
using UnityEngine;

namespace BravoNor.Game
{
    public class ReadTestGameConfigCommand : HeroesCommand
    {
        /// <summary>
        /// SetDecks stores the test decks under these ids. The node path also falls back to them
        /// when the player has no deck id.
        /// </summary>
        public const string TEST_PLANTS_DECK_ID = "test_plants_deck";
        public const string TEST_ZOMBIES_DECK_ID = "test_zombies_deck";
        /// <summary>
        /// The node is stored under this id, and the progression node built in SetupData refers to
        /// the same id.
        /// </summary>
        public const string TEST_NODE_ID = "test";

        [Inject]
        public NodeDataService NodeDataService { private get; set; }
        [Inject]
        public DeckDataService DeckDataService { private get; set; }
        [Inject]
        public JsonDeckDataService JsonDeckDataService { private get; set; }
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public TestGameConfigDataProvider TestGameConfigDataProvider { private get; set; }
        [Inject]
        public ForceInitializeCheatsMenuSignal ForceInitializeCheatsMenuSignal { private get; set; }

        public override void Execute()
        {
            // SetNode and SetDeck exist only on the configurable subtypes, so a plain service
            // cannot be used here.
            ConfigurableNodeDataService nodeDataService = NodeDataService as ConfigurableNodeDataService;
            if (nodeDataService == null)
            {
                throw new Exception("NodeDataService is not configurable");
            }
            ConfigurableDeckDataService deckDataService = DeckDataService as ConfigurableDeckDataService;
            if (deckDataService == null)
            {
                throw new Exception("DeckDataService is not configurable");
            }

            // The data is set up first, and the cheats signal is only dispatched after the node
            // and decks are stored.
            SetupData(nodeDataService, deckDataService);
            EnableCheats();
        }

        private void SetupData(ConfigurableNodeDataService nodeDataService, ConfigurableDeckDataService deckDataService)
        {
            TestGameConfigData testData = TestGameConfigDataProvider.GetTestGameConfigData();

            GameConfig.PlayerSelectionData.PlayerId = "10";
            // The progression node is given TEST_NODE_ID, which matches the id passed to SetNode
            // in both setup branches.
            GameConfig.ProgressionNode = new ProgressionNode("NonProgressionProgression", -2, TEST_NODE_ID, 0);

            // The test decks are registered before either branch runs, so the fallback deck ids in
            // SetupUsingNodeData always point at stored decks.
            SetDecks(deckDataService, testData);
            if (testData.Node != null)
            {
                SetupUsingNodeData(nodeDataService, deckDataService, testData);
            }
            else
            {
                SetupUsingComponentData(nodeDataService, testData);
            }
        }

        private void SetupUsingNodeData(ConfigurableNodeDataService nodeDataService, ConfigurableDeckDataService deckDataService, TestGameConfigData testData)
        {
            NodeConfig node = testData.Node.ToNodeConfig();

            // An empty player deck id falls back to the test deck for the player's faction: Plants
            // gives "test_plants_deck", and any other faction gives "test_zombies_deck". Otherwise
            // the named deck is read from the JSON service and copied into the configurable
            // service under the same id.
            if (string.IsNullOrEmpty(node.PlayerConfig.DeckId))
            {
                node.PlayerConfig.DeckId = node.PlayerConfig.Parameters.Faction == Engine.FactionType.Plants ? TEST_PLANTS_DECK_ID : TEST_ZOMBIES_DECK_ID;
            }
            else
            {
                DeckData deckData = JsonDeckDataService.GetDeck(node.PlayerConfig.DeckId);
                deckDataService.SetDeck(node.PlayerConfig.DeckId, deckData);
            }

            // An empty hero id is filled in from the test data, using the plant hero for Plants
            // and the zombie hero for any other faction.
            if (string.IsNullOrEmpty(node.PlayerConfig.HeroId))
            {
                node.PlayerConfig.HeroId = node.PlayerConfig.Parameters.Faction == Engine.FactionType.Plants ? testData.GetPlantHeroName() : testData.GetZombieHeroName();
            }

            // The opponent deck has no fallback, so its id must name a deck that the JSON service
            // can return.
            DeckData aiDeckData = JsonDeckDataService.GetDeck(node.OpponentConfig.DeckId);
            deckDataService.SetDeck(node.OpponentConfig.DeckId, aiDeckData);

            GameConfig.PlayerSelectionData.Faction = node.PlayerConfig.Parameters.Faction;
            // Both sides are set not to die when drawing from an empty deck, whatever the node
            // data specified.
            node.PlayerConfig.Parameters.DiesWhenDrawingOnEmpty = false;
            node.OpponentConfig.Parameters.DiesWhenDrawingOnEmpty = false;
            nodeDataService.SetNode(TEST_NODE_ID, node);
        }

        private void SetupUsingComponentData(ConfigurableNodeDataService nodeDataService, TestGameConfigData testData)
        {
            GameConfig.PlayerSelectionData.Faction = testData.PlayingAsFaction;
            // On this path the node is built from parts: a board config from the test data, then
            // both player configs.
            NodeConfig node = CreateNode();

            SetPlayerConfigs(node, testData);
            nodeDataService.SetNode(TEST_NODE_ID, node);
        }

        private NodeConfig CreateNode()
        {
            return new NodeConfig
            {
                BoardConfig = CreateBoardConfig(),
                Id = TEST_NODE_ID,
            };
        }

        private BoardConfig CreateBoardConfig()
        {
            // The board settings are read from a fresh call to the provider, not from the data
            // object passed to SetupUsingComponentData.
            TestGameConfigData testData = TestGameConfigDataProvider.GetTestGameConfigData();

            BoardConfig config = new BoardConfig();
            config.ZombiesBoardName = testData.GetZombieBoardName();
            config.PlantsBoardName = testData.GetPlantBoardName();
            
            config.CancelEnvironmentsOnPlay = testData.EnvronmentsCancelOut;

            // Each lane type becomes one LaneEntry in the same order, so an empty Lanes list
            // leaves the board with no lane entries.
            foreach (Engine.Components.LaneType lane in testData.Lanes)
            {
                config.LaneEntries.Add(new LaneEntry
                {
                    LaneType = lane,
                });
            }

            return config;
        }

        private void SetDecks(ConfigurableDeckDataService dataService, TestGameConfigData testData)
        {
            DeckData plantDeckData = new DeckData();
            DeckData zombieDeckData = new DeckData();

            // Each main deck lists the simple deck's card guids first, followed by the extra card
            // ids from the test data. Superpower overrides are kept in their own list.
            foreach (CardEntry cardEntry in testData.PlantDeckSimple.CardEntries)
            {
                plantDeckData.MainDeckCardIds.Add(cardEntry.CardGuid);
            }

            foreach (CardEntry cardEntry in testData.ZombieDeckSimple.CardEntries)
            {
                zombieDeckData.MainDeckCardIds.Add(cardEntry.CardGuid);
            }

            plantDeckData.MainDeckCardIds.AddRange(testData.GetPlantCardIds());
            zombieDeckData.MainDeckCardIds.AddRange(testData.GetZombieCardIds());

            plantDeckData.SuperpowerOverrideCardIds.AddRange(testData.GetPlantSuperpowerOverrideCardIds());
            zombieDeckData.SuperpowerOverrideCardIds.AddRange(testData.GetZombieSuperpowerOverrideCardIds());

            // Both decks are stored even when the node definition names other decks.
            dataService.SetDeck(TEST_PLANTS_DECK_ID, plantDeckData);
            dataService.SetDeck(TEST_ZOMBIES_DECK_ID, zombieDeckData);
        }

        private void SetPlayerConfigs(NodeConfig node, TestGameConfigData testConfigData)
        {
            PlayerConfig plantsConfig = CreatePlantsOverrideConfig(testConfigData);
            PlayerConfig zombiesConfig = CreateZombiesOverrideConfig(testConfigData);

            // Plants makes the player the plants side, and any other value makes the player the
            // zombies side, with the opposite side as opponent.
            if (testConfigData.PlayingAsFaction == Engine.FactionType.Plants)
            {
                node.PlayerConfig = plantsConfig;
                node.OpponentConfig = zombiesConfig;
            }
            else
            {
                node.PlayerConfig = zombiesConfig;
                node.OpponentConfig = plantsConfig;
            }
        }

        private PlayerConfig CreatePlantsOverrideConfig(TestGameConfigData testConfig)
        {
            TestGameConfigData testData = TestGameConfigDataProvider.GetTestGameConfigData();
            PlayerConfig config = new PlayerConfig();
            // The parameters come from the data passed in, but the hero name comes from a fresh
            // provider call. Deck ids are always the fixed test ids.
            config.Parameters = testConfig.PlantParameters;
            config.HeroId = testData.GetPlantHeroName();
            config.DeckId = TEST_PLANTS_DECK_ID;

            return config;
        }

        private PlayerConfig CreateZombiesOverrideConfig(TestGameConfigData testConfig)
        {
            TestGameConfigData testData = TestGameConfigDataProvider.GetTestGameConfigData();
            PlayerConfig config = new PlayerConfig();
            config.Parameters = testConfig.ZombieParameters;
            config.HeroId = testData.GetZombieHeroName();
            config.DeckId = TEST_ZOMBIES_DECK_ID;

            return config;
        }

        private void EnableCheats()
        {
            // This is dispatched after the node and decks are set up.
            ForceInitializeCheatsMenuSignal.Dispatch();
        }
    }
}
