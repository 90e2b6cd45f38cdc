/*
 * Serializable editor entries describe a game node's two players, board, pre-game and post-game
 * text and map representation, and NodeComponent turns them into a NodeConfig for the engine.
 * ToNodeConfig calls each entry's converter and fills each player's parameters from its own
 * CreateParameters call on DefaultParameters. It then appends one event config per GameEventData
 * component on the same object. GenerateStrings writes the localized texts: it clears every key
 * under the node's prefix, then adds the pre-game name and description and each event's strings,
 * handing out event ids from NextEventId first. NodeStringKeys builds every key from the
 * GameObject name, so the keys in the config match the keys in the string table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    [Serializable]
    public class PlayerEntry
    {
        public FactionType Faction;
        public HeroSelectionMode HeroSelectionMode;
        // Option to override defaults from Json
        public int Life = 25;
        public int StartingHandSize = 4;
        public int StartingSuperpowerCards = 1;
        public int StartingSunCount = 1;
        public bool ShuffleDeck = true;
        public bool ShuffleSuperpowerPool = true;
        public bool CanMulligan = true;
        public string HeroId;
        public string DeckId;
        public bool UseOverrideTable;
        public SuperBlockTable OverrideBlockMeterTable = new SuperBlockTable();

        /// <summary>
        /// Writes the entry's values onto the given parameters object, which then also becomes the
        /// config's Parameters, so the caller's object is changed in place; HeroId, DeckId and
        /// HeroSelectionMode go onto the PlayerConfig itself.
        /// </summary>
        public PlayerConfig ToPlayerConfig(PlayerParameters parameters)
        {
            parameters.Faction = Faction;
            parameters.InitialHealth = Life;
            parameters.InitialCardsToDrawFromDeck = StartingHandSize;
            parameters.InitialCardsToDrawFromSuperpowerPool = StartingSuperpowerCards;
            parameters.ShuffleDeckAtStartOfGame = ShuffleDeck;
            parameters.ShuffleSuperpowerPoolAtStartOfGame = ShuffleSuperpowerPool;
            parameters.MulliganAtStartOfGame = CanMulligan;
            parameters.InitialSunCount = StartingSunCount;

            // The block meter table is replaced only when UseOverrideTable is set; otherwise the
            // table already in parameters stays.
            if (UseOverrideTable)
            {
                parameters.SuperBlockTable = OverrideBlockMeterTable;
            }

            return new PlayerConfig
            {
                Parameters = parameters,
                DeckId = DeckId,
                HeroId = HeroId,
                HeroSelection = HeroSelectionMode
            };
        }
    }

    [Serializable]
    public class BoardEntry
    {
        public string PlantsBoardName = "Lawn_Plants";
        public string ZombiesBoardName = "Lawn_Zombies";
        public bool CancelEnvironmentsOnPlay = false;

        /// <summary>
        /// Default layout of five lanes from a highground lane through three grass ones to a
        /// water lane; the entries are added by reference, not copied.
        /// </summary>
        public List<LaneEntry> Lanes = new List<LaneEntry>
        {
            new LaneEntry { LaneType = LaneType.Highground },
            new LaneEntry { LaneType = LaneType.Grass },
            new LaneEntry { LaneType = LaneType.Grass },
            new LaneEntry { LaneType = LaneType.Grass },
            new LaneEntry { LaneType = LaneType.Water }
        };

        public List<int> BoardAbilities = new List<int>();

        public BoardConfig ToBoardConfig()
        {
            BoardConfig config = new BoardConfig();

            config.LaneEntries.AddRange(Lanes);
            config.BoardAbilities.AddRange(BoardAbilities);
            config.PlantsBoardName = PlantsBoardName;
            config.ZombiesBoardName = ZombiesBoardName;
            config.CancelEnvironmentsOnPlay = CancelEnvironmentsOnPlay;

            return config;
        }
    }

    [Serializable]
    public class PreGameEntry
    {
        public string Name;
        public string Description;
        public string Narrative;

        /// <summary>
        /// Name and Description in the config hold localization keys built from nodeId, not the
        /// entry's text: for nodeId "Forest1" they are "Node_Forest1:Name" and
        /// "Node_Forest1:Description". Narrative is passed as raw text.
        /// </summary>
        public PreGameConfig ToPreGameConfig(string nodeId)
        {
            var config = new PreGameConfig
            {
                Name = NodeStringKeys.GetNodeNameKey(nodeId),
                Description = NodeStringKeys.GetNodeDescriptionKey(nodeId),
                Narrative = Narrative
            };

            return config;
        }

        /// <summary>
        /// Stores Name and Description under the same keys that ToPreGameConfig puts in the config,
        /// so the config's keys resolve to this text.
        /// </summary>
        public void GenerateStrings(LocalizedStringWriter writer, string nodeId)
        {
            var nameKey = NodeStringKeys.GetNodeNameKey(nodeId);
            writer.AddString(nameKey, Name);

            var descriptionKey = NodeStringKeys.GetNodeDescriptionKey(nodeId);
            writer.AddString(descriptionKey, Description);
        }
    }

    [Serializable]
    public class PostGameEntry
    {
        public string Narrative;
        public string RewardPackId = "PlaceholderPack";
        /// <summary>
        /// Both RewardPackId and this list go to the config; the list is handed over as the same
        /// instance, not copied.
        /// </summary>
        public List<string> RewardPackIds = new List<string>();

        public PostGameConfig ToPostGameConfig()
        {
            return new PostGameConfig
            {
                RewardPackId = RewardPackId,
                Narrative = Narrative,
                RewardPackIds = RewardPackIds
            };
        }
    }

    [Serializable]
    public class RepresentationEntry
    {
        public NodeRepresentationType Type;
        public string Id;
        public int CardGuid;

        public RepresentationConfig ToRepresentationConfig()
        {
            return new RepresentationConfig()
            {
                Type = Type,
                Id = Id,
                Guid = CardGuid
            };
        }
    }

    /// <summary>
    /// The node's id is the GameObject name, and its game events are the GameEventData components
    /// on the same object.
    /// </summary>
    public class NodeComponent : MonoBehaviour, JsonEnabledAssetProcessor, LocalizedStringGenerator, NodeDataConverter
    {
        public PlayerParametersAsset DefaultParameters;
        public PlayerEntry OpponentData;
        public PlayerEntry UserData;
        public BoardEntry BoardData;
        public PreGameEntry PreGameData;
        public PostGameEntry PostGameData;
        public RepresentationEntry RepresentationData;
        /// <summary>
        /// ToNodeConfig does not copy Status or NickName into the NodeConfig.
        /// </summary>
        public DesignStatus Status;
        public string NickName;
        public int NextEventId = 0; // event id tracking.  Used when generating strings, to use the next dynamic id

        //All nodes can be configured to have computer players always play their entire hand each turn
        public bool MustPlayAllPlayableCards = false;

        //All nodes can be configured to not display narrative (Intended to be used in combination with the base fast play options)
        public bool DisableSurprisePhase = false;
        public bool HideSurpriseVisual = false;
        public bool DelayHeroIntros = false;

        //All nodes can be configured to allow turning on/off the dynamic difficulty scale
        public bool DisableDynamicDifficulty = false;

        //This is implemented so that the map can show/hide the death garden override entry point
        public bool EnableReadySetPlant = false;

        //Setting a multiplier on how much players gain when beating this opponent.
        public float EloGainMultiplier = 1f;

        //Opponent Elo
        public int OpponentElo = 1700;


        //Editor script call for constructing a defualt node 
        public void SetDefaults()
        {
            // The opponent plays Zombies and the user plays Plants; any entries set before are
            // replaced with new ones.
            OpponentData = new PlayerEntry { Faction = FactionType.Zombies };
            UserData = new PlayerEntry { Faction = FactionType.Plants };
            BoardData = new BoardEntry();
            PreGameData = new PreGameEntry();
            PostGameData = new PostGameEntry();
            RepresentationData = new RepresentationEntry();
        }

        // Converts a Node Component from the editor into a NodeConfig that lives in engine
        public NodeConfig ToNodeConfig()
        {
            // DefaultParameters is needed to build both player configs, so the conversion stops
            // here with the missing asset's name.
            if (null == DefaultParameters)
            {
                throw new MissingAssetIdException("DefaultPlayerParameters");
            }

            // Each player gets its own CreateParameters call because ToPlayerConfig writes into
            // the object it is given. Every entry must be non-null, as it is after SetDefaults.
            NodeConfig config = new NodeConfig
            {
                Id = name,
                OpponentConfig = OpponentData.ToPlayerConfig(DefaultParameters.CreateParameters()),
                PlayerConfig = UserData.ToPlayerConfig(DefaultParameters.CreateParameters()),
                BoardConfig = BoardData.ToBoardConfig(),
                PreGameConfig = PreGameData.ToPreGameConfig(name),
                PostGameConfig = PostGameData.ToPostGameConfig(),
                MustPlayAllPlayableCards = MustPlayAllPlayableCards,
                DisableSurprisePhase = DisableSurprisePhase,
                HideSurpriseVisual = HideSurpriseVisual,
                DisableDynamicDifficulty = DisableDynamicDifficulty,
                EloGainMultiplier = EloGainMultiplier,
                OpponentElo = OpponentElo,
                EnableReadySetPlant = EnableReadySetPlant,
                DelayHeroIntros = DelayHeroIntros,
                RepresentationConfig = RepresentationData.ToRepresentationConfig()
            };

            // Events are appended after the rest of the config; their ids are not assigned here,
            // only in GenerateStrings.
            AddGameEvents(config);
            return config;
        }

        private void AddGameEvents(NodeConfig config)
        {
            var eventComponents = GetGameEventComponents();
            foreach (var gameEvent in eventComponents)
            {
                // One config per GameEventData component, in the order GetComponents returns them,
                // each given the node name.
                config.GameEvents.Add(gameEvent.ToGameEventConfig(name));
            }
        }

        public void GenerateStrings(LocalizedStringWriter writer)
        {
            var baseKey = NodeStringKeys.GetNodeBaseKey(name);
            // All keys starting with "Node_<name>:" are cleared first, which drops strings for
            // events that no longer exist before the current set is written. The trailing colon
            // keeps node "A" from clearing node "AB".
            writer.RemoveKeysWithPrefix(baseKey);

            PreGameData.GenerateStrings(writer, name);
            GenerateAllGameEventStrings(writer);
        }

        private void GenerateAllGameEventStrings(LocalizedStringWriter writer)
        {
            var eventComponents = GetGameEventComponents();
            foreach (var gameEvent in eventComponents)
            {
                GenerateStringsForGameEvent(writer, gameEvent);
            }
        }

        private void GenerateStringsForGameEvent(LocalizedStringWriter writer, GameEventData gameEvent)
        {
            // An id is handed out once and then kept, so regenerating strings doesn't renumber
            // events. Pre-increment makes the first id 1: with NextEventId at 0 and two events
            // lacking ids, they get 1 and 2, and NextEventId ends at 2.
            if (false == gameEvent.HasEventId())
            {
                gameEvent.SetEventId(++NextEventId);
            }

            gameEvent.GenerateLocalizedStrings(writer, name);
        }

        private IEnumerable<GameEventData> GetGameEventComponents()
        {
            return GetComponents<GameEventData>();
        }

        public object ToJsonObject()
        {
            // JSON export uses the same conversion, so a missing DefaultParameters also fails the
            // export.
            return ToNodeConfig();
        }
    }

    public class NodeStringKeys
    {
        public static string GetNodeBaseKey(string nodeId)
        {
            // Every node key shares this prefix, e.g. "Node_Forest1:" for node "Forest1".
            return string.Format("Node_{0}:", nodeId);
        }

        public static string GetNodeNameKey(string nodeId)
        {
            return GetNodeBaseKey(nodeId) + "Name";
        }

        public static string GetNodeDescriptionKey(string nodeId)
        {
            return GetNodeBaseKey(nodeId) + "Description";
        }

        public static string GetNodeBaseEventKey(string nodeId, string eventId)
        {
            var baseKey = GetNodeBaseKey(nodeId);
            // The event id is appended with no separator: node "Forest1" and event "3" give
            // "Node_Forest1:3".
            return baseKey + eventId;
        }
    }
}
