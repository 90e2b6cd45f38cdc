/*
 * Holds the settings for one game session. These are fixed ids for default decks, nodes, heroes,
 * boards and progressions, plus the local and opponent selections, pace config, progression node,
 * AI strategy, RNG seed and board name. The faction helpers read only the local selection, so they
 * reflect whatever was last stored there.
 */
using BravoNor.Engine.Dtos;
using BravoNor.Engine;
using BravoNor.Progression;

namespace BravoNor.Game
{
    public class GameConfig
    {
        public const string PLANT_DECK_ID = "PvE_Plants_1";
        public const string ZOMBIE_DECK_ID = "PvE_Zombies_1";
        public const string FAKE_LOCAL_PLAYER_ACCOUNT_ID = "10";
        public const string FAKE_REMOTE_PLAYER_ACCOUNT_ID = "20";
        public const string AI_PLAYER_ID = "AI_PLAYER_ID";
        public const string AUTOPLAY_PLANT_NODE_ID = "AutoPlay_Node_Plants";
        public const string PLANT_NODE_ID = "PvE_Node_Plants";
        public const string ZOMBIE_NODE_ID = "PvE_Node_Zombies";
        public const string PLANT_HERO_ID = "Penelopea";
        public const string ZOMBIE_HERO_ID = "Gargantuar";
        public const string ZOMBIE_BOARD_NAME = "Lawn_Zombies";
        public const string PLANTS_BOARD_NAME = "Lawn_Plants";
        public const string MAIN_PROGRESSION_NAME = "MainProgressionPath";
        public const string AUTOMATED_GAME_PROGRESSION_NAME = "AutomatedGameProgression";

        public GamePaceConfig GamePaceConfig;

        /// <summary>
        /// Only Deck is initialised, with empty "main" and "super" dictionaries mapping int to int.
        /// Hero, deck id and level are written later by GameConfigPlayerSelectionDataSetter.
        /// </summary>
        public PlayerSelectionData PlayerSelectionData = new PlayerSelectionData
        {
            Deck = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int,int>>
            {
                { "main", new System.Collections.Generic.Dictionary<int, int>() },
                { "super", new System.Collections.Generic.Dictionary<int, int>() }
            }
        };
        
        /// <summary>
        /// This has no initializer. It must be assigned before GameConfigUtils.GetOpponentHeroId
        /// runs, because that method reads its HeroId directly.
        /// </summary>
        public PlayerSelectionData OpponentSelectionData;

        public bool LocalPlayerChosePlants()
        {
            return FactionType.Plants == PlayerSelectionData.Faction;
        }

        public bool LocalPlayerChoseZombies()
        {
            return FactionType.Zombies == PlayerSelectionData.Faction;
        }
        
        /// <summary>
        /// Defaults to ProgressionNode.NullObject rather than null.
        /// </summary>
        public ProgressionNode ProgressionNode = ProgressionNode.NullObject;
        public PvpAIStrategy LocalPlayerAIStrategy;
        public bool CheatPlayAsAI;
        public bool IsGameInProgress;
        public ulong RngSeed;
        public string BoardName;
    }
}
